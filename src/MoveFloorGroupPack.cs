/*
 * Runs a row of floors along local x like a conveyor. After a short random delay it picks a speed
 * and a gap and lays the floors out in a line. Then, each frame, it slides them one way and shows
 * only those between x -2 and 7. A floor that leaves that range moves to one gap past the floor
 * recycled before it.
 */
using UnityEngine;
using System.Collections;

public class MoveFloorGroupPack : MonoBehaviour {

	

	public Transform[] moveFloors;
	public FLOORWAY floorWay;

	public bool forceSpeedMode;
	public FLOORSPEED floorSpeed;
	public float forceSpeed = 1;
	// Use this for initialization
	void OnEnable () {

		StartCoroutine(MoveFloorProcess());

	}



	System.Collections.IEnumerator MoveFloorProcess()
	{
		yield return null;

		yield return new WaitForSeconds(Random.Range(0,0.1f));
		
		// The default speed is 1 to 3.5. The slow and fast settings narrow it to 1–2 or 2.5–3.5,
		// and forceSpeedMode overrides all three.
		float speed = Random.Range(2f,7f)*0.5f;

		if(floorSpeed == FLOORSPEED.MOVESLOW)
		{
			speed = Random.Range(2f,4f)*0.5f;
		}
		
		if(floorSpeed == FLOORSPEED.MOVEFAST)
		{
			speed = Random.Range(5f,7f)*0.5f;
		}
		
		if(forceSpeedMode)
		{
			speed = forceSpeed;
		}

		// Faster floors get wider gaps: speed 1 gives 2.5, speed 3.5 gives about 3.93, and speeds
		// of 4.5 or more give 4.5 because Lerp clamps.
		float gap = Mathf.Lerp(2.5f,4.5f,(speed-1)/3.5f);


		FLOORWAY newWay = (floorWay == FLOORWAY.RANDOM)?(FLOORWAY)Random.Range(1,3):floorWay;
		
		Vector3 dir = Vector3.zero;
		
		if(newWay == FLOORWAY.RIGHT)
		{
			dir = Vector3.right;
		}else if(newWay == FLOORWAY.LEFT){
			dir = Vector3.left;
			
		}
		
		for(int wayCount=0; wayCount<moveFloors.Length; ++wayCount)
		{
			
			if(newWay == FLOORWAY.LEFT)
			{
				moveFloors[wayCount].localPosition = new Vector3(wayCount*gap,0,0);
			}else if(newWay == FLOORWAY.RIGHT){
				moveFloors[wayCount].localPosition = new Vector3(6f-wayCount*gap,0,0);
				
			}
			
		}	
		
		// Starts one before the last index so the first recycled floor lines up behind the last
		// one laid out. For example, with four floors at x 0, 3, 6 and 9 moving left, the first to
		// pass -2 goes to 12.
		int lastIndex = moveFloors.Length-2;
		
		
		while(true)
		{
			
			
			for(int wayCount = 0; wayCount< moveFloors.Length; ++wayCount)
			{
				
				moveFloors[wayCount].localPosition += dir*speed*Time.deltaTime;
				if(moveFloors[wayCount].localPosition.x> -2.0f && moveFloors[wayCount].localPosition.x < 7.0f)
				{
					moveFloors[wayCount].gameObject.SetActive(true);
				}else{
					moveFloors[wayCount].gameObject.SetActive(false);
				}
				
				if(newWay == FLOORWAY.LEFT)
				{
					if(moveFloors[wayCount].localPosition.x < -2.0f)
					{
						
						lastIndex++;
						lastIndex%= moveFloors.Length;
						moveFloors[wayCount].localPosition = new Vector3( moveFloors[lastIndex].localPosition.x+gap,0,0);
						
						
						
					}
				}
				
				if(newWay == FLOORWAY.RIGHT)
				{
					if(moveFloors[wayCount].localPosition.x > 7.0f)
					{
						
						
						lastIndex++;
						lastIndex%= moveFloors.Length;
						moveFloors[wayCount].localPosition = new Vector3( moveFloors[lastIndex].localPosition.x-gap,0,0);
					}
				}
				
			}
			
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	
}
