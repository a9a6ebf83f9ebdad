// Stand-in for NGUI's UICenterOnChild: CenterOn(child) moves this grid so that the child sits at the
// parent's origin (the centre of the view), then calls onCenter with that child.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public void CenterOn(Transform target)
	{
		transform.localPosition = -target.localPosition;
		if (onCenter != null) onCenter(target.gameObject);
	}
}
