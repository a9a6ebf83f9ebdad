/*
 * Uses iTween to slide this object between two transforms. Start snaps it to startPos, and each
 * move method tweens it to targetPos or back to startPos over half a second with an exponential
 * ease-out.
 */
using UnityEngine;
using System.Collections;

public class LabelMove : MonoBehaviour {

	public Transform targetPos;
	public Transform startPos;

	Hashtable hash = new Hashtable();

	void Start()
	{
		transform.position = startPos.position;
	}

	public void MoveToTarget()
	{
		// The same Hashtable is reused, and Hashtable.Add throws on a duplicate key, so it must be
		// cleared before the keys are added again.
		hash.Clear();

		hash.Add("position", targetPos);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.easeOutExpo);

		iTween.MoveTo(gameObject, hash);
	}

	public void MoveToBeginning()
	{
		hash.Clear();

		hash.Add("position", startPos);
		hash.Add("time", 0.5f);
		hash.Add("easetype", iTween.EaseType.easeOutExpo);

		iTween.MoveTo(gameObject, hash);
	}

}
