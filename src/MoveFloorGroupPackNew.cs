/*
 * Moves a repeating stream of floor platforms horizontally through a window from local x -1 to 7.
 * OnEnable hides every platform and starts a coroutine that picks a speed and direction and spaces
 * useFloorCount platforms evenly on a 9-unit loop. Each frame it moves them, shows only those
 * inside the window, and sends any that leave back to a spawn point at the far side. SaveData and
 * LoadData handle the settings in the same field order.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class MoveFloorGroupPackNew : MonoBehaviour
{
	/// <summary>
	/// Must hold at least useFloorCount entries; the coroutine indexes up to useFloorCount - 1 and
	/// divides by useFloorCount, so that value must be at least 1.
	/// </summary>
	public Transform[] moveFloors;

	//the amount of floors used on the complete way
	[Range(1, 5)]
	public int useFloorCount = 3;

	//the direction the floors will go
	public FLOORWAY floorWay;

	//set true if the speed should be forced
	public bool forceSpeedMode;

	//the speed of the pack
	[Range(1, 7)]
	public float forceSpeed = 1f;

	//the speedtype off the floor chosen through the dropdown 
	public FLOORSPEED floorSpeedMode;

	void OnEnable()
	{
		for(int i = 0; i < moveFloors.Length; i++)
			moveFloors[i].gameObject.SetActive(false);
		
		StartCoroutine(MoveFloorProcess());
	}

	void OnDisable()
	{
		for(int i = 0; i < moveFloors.Length; i++)
			moveFloors[i].gameObject.SetActive(false);
	}

	IEnumerator MoveFloorProcess()
	{
		yield return null;

		// One frame, then up to 0.1 s, so packs enabled together start at different moments.
		yield return new WaitForSeconds(Random.Range(0f, 0.1f));

		//das ganze bewgeungsareal
		Vector3 pos = this.transform.position;
		pos.x = 0;
		this.transform.position = pos;

		//temproal die plattformen aktivieren
		for(int i = 0; i < useFloorCount; i++)
			moveFloors[i].gameObject.SetActive(true);

		// Default speed is 1 to 3.5 units per second; MOVESLOW gives 1 to 2 and MOVEFAST 2.5 to
		// 3.5, while forceSpeedMode uses forceSpeed without halving.
		float speed = Random.Range(2f, 7f) * 0.5f;

		if(floorSpeedMode == FLOORSPEED.MOVESLOW)
			speed = Random.Range(2f, 4f) * 0.5f;
		else if(floorSpeedMode == FLOORSPEED.MOVEFAST)
			speed = Random.Range(5f, 7f) * 0.5f;

		if(forceSpeedMode)
			speed = forceSpeed;

		// Example with 3 floors: gap 3, so LEFT places them at x 2, 5, 8 and RIGHT at x 4, 1, -2.
		float gap = 9f / useFloorCount;

		FLOORWAY newWay;

		// The int Random.Range excludes 3, so 1 or 2 is cast to FLOORWAY.
		if(floorWay == FLOORWAY.RANDOM)
			newWay = (FLOORWAY)Random.Range(1, 3);
		else
			newWay = floorWay;

		// Any direction besides LEFT or RIGHT leaves dir zero and the floors at their current
		// positions.
		Vector3 dir = Vector3.zero;

		if(newWay == FLOORWAY.RIGHT)
			dir = Vector3.right;
		else if(newWay == FLOORWAY.LEFT)
			dir = Vector3.left;
		
		//distanz zu dem anfang und zum ende rechnen
		for(int i = 0; i < useFloorCount; i++)
		{
			if(newWay == FLOORWAY.LEFT)
				moveFloors[i].localPosition = new Vector3(-1f + (i + 1) * gap, 0, 0);
			else if(newWay == FLOORWAY.RIGHT)
				moveFloors[i].localPosition = new Vector3(7f + -(i + 1) * gap, 0, 0);
		}

		//index of the last platform, wich is becoming the first PLatform
		int lastIndex = useFloorCount - 1;
		// The last floor's start lies a full 9-unit span beyond the exit edge: 8 for LEFT (-1 + 9)
		// and -2 for RIGHT (7 - 9).
		Vector3 spawnPos = Vector3.zero;

		if(newWay == FLOORWAY.LEFT)
			spawnPos = moveFloors[lastIndex].localPosition;
		else if(newWay == FLOORWAY.RIGHT)
			spawnPos = moveFloors[lastIndex].localPosition;
		
		while(true)
		{
			for(int i = 0; i < useFloorCount; i++)
			{
				moveFloors[i].localPosition += dir * speed * Time.deltaTime;

				if(moveFloors[i].localPosition.x > -1 && moveFloors[i].localPosition.x < 7)
					moveFloors[i].gameObject.SetActive(true);
				else
					moveFloors[i].gameObject.SetActive(false);
			
				if(newWay == FLOORWAY.LEFT)
					if(moveFloors[i].localPosition.x < -1)
					{
						lastIndex++;
						lastIndex %= useFloorCount;

						// With 3 floors moving left, a floor passing x -1 jumps to 8, about 3
						// units behind the floor near 5, keeping the spacing.
						moveFloors[i].localPosition = spawnPos;
					}

				if(newWay == FLOORWAY.RIGHT)
					if(moveFloors[i].localPosition.x > 7)
					{
						lastIndex++;
						lastIndex %= useFloorCount;
						
						moveFloors[i].localPosition = spawnPos;
					}			
			}
			// Movement is scaled by Time.deltaTime, so speed is per second regardless of frame
			// rate.
			yield return new WaitForEndOfFrame();
		}
	}

	//-----------------------
	//-- Save
	//--------------------
	public void SaveData(ref FileStream fs, ref BinaryWriter bw)
	{
		// Order int, int, bool, float, int; LoadData must read the same order.
		bw.Write(useFloorCount);
		bw.Write((int) floorWay);
		bw.Write(forceSpeedMode);
		bw.Write(forceSpeed);
		bw.Write((int) floorSpeedMode);
	}

	//-----------------------
	//-- Load
	//--------------------
	public void LoadData(ref Stream fs, ref BinaryReader br)
	{
		// Loaded values are not range-checked against the inspector ranges.
		useFloorCount = br.ReadInt32();
		floorWay = (FLOORWAY) br.ReadInt32();
		forceSpeedMode = br.ReadBoolean();
		forceSpeed = br.ReadSingle();
		floorSpeedMode = (FLOORSPEED)br.ReadInt32();
	}
}
