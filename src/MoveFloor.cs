/*
 * Moves a platform through the movePos points in local space, one after another. It heads for the
 * next point, wrapping back to the first, each time it comes within 0.1 units of the current one.
 * The coroutine starts again on every enable.
 */
using UnityEngine;
using System.Collections;

public class MoveFloor : MonoBehaviour {

	public bool randomStart;

	public Transform[] movePos;
	public bool randomSpeed;
	public float speed = 10;
	// Use this for initialization
	void OnEnable () {
		StartCoroutine(MoveFloorProcess());
	
	}

	System.Collections.IEnumerator MoveFloorProcess()
	{
		int targetIndex = 0;
		if(randomStart)
		{
			// Picks a random x and z between the first two points. The clamp keeps the value
			// inside them whichever point has the lower coordinate.
			float x = Mathf.Clamp( Random.Range(movePos[0].localPosition.x,movePos[1].localPosition.x),Mathf.Min(movePos[0].localPosition.x,movePos[1].localPosition.x),Mathf.Max(movePos[0].localPosition.x,movePos[1].localPosition.x));
			float z = Mathf.Clamp(Random.Range(movePos[0].localPosition.z,movePos[1].localPosition.z),Mathf.Min(movePos[0].localPosition.z,movePos[1].localPosition.z),Mathf.Max(movePos[0].localPosition.z,movePos[1].localPosition.z));
			
			
			targetIndex =  Random.Range(0,2);
			transform.localPosition = new Vector3(x,-1.25f,z);	
		}else{
			transform.localPosition = movePos[0].localPosition;
		}
		if(randomSpeed)
		{
			// Replaces the inspector speed with a value from 1 to 3 units per second.
			speed = Random.Range(1f,3.0f);
		}
		while(true)
		{
			Vector3 dir =movePos[targetIndex].localPosition - transform.localPosition;
			
			
			if(dir.sqrMagnitude <=0.01f)
			{
				targetIndex ++;
				targetIndex%= movePos.Length;			
				yield return new WaitForEndOfFrame();
				continue;
			}
			
			dir.Normalize();
			
			transform.localPosition += dir*speed*Time.deltaTime;
			
			yield return new WaitForEndOfFrame();
		}
	
	}

}
