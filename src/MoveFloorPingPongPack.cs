/*
 * Moves one platform back and forth along an ordered list of waypoint transforms and stores those
 * waypoints in a binary map file. OnEnable recenters the object and starts the movement coroutine.
 * SaveData writes the settings plus grid coordinates parsed from waypoint names, and LoadData
 * reads them into temporary arrays. LoadPostUpadte must run afterwards to turn those arrays into
 * transforms through MapCreator.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class MoveFloorPingPongPack : MonoBehaviour {

	public Transform moveObject;

	public Transform[] movePos;


	[Tooltip("Random start by Start or End Pos.")]
	public bool randomStart;
	[Tooltip("Range is 1.0 to 3.0")]
	public bool randomSpeed;
	[Range(1f, 3f)]
	public float speed = 1f;

	private bool changedRootPos;


	void OnEnable()
	{
		transform.localPosition = Vector3.zero;

		StartCoroutine( MoveFloorProcess() );
	}


	IEnumerator MoveFloorProcess()
	{
		// The floor stays hidden for one fixed step before it is placed.
		moveObject.gameObject.SetActive(false);

		yield return new WaitForFixedUpdate();

		moveObject.gameObject.SetActive(true);


		int targetIndex = 0;
		// With randomStart the floor begins at a random waypoint, at a fixed height of -1.25;
		// otherwise it begins at waypoint 0.
		if(randomStart)
		{
			targetIndex = Random.Range(0, movePos.Length);

			Vector3 pos = movePos[targetIndex].position;
			pos.y = -1.25f;

			moveObject.position = pos;
		}
		else
			moveObject.position = movePos [0].position;

		if(randomSpeed)
		{
			speed = Random.Range(1f, 3f);
		}



		int way = 0;


		while(true)
		{
			Vector3 dir = movePos[targetIndex].position - moveObject.position;

			// Within 0.1 units the waypoint counts as reached and the target steps in the current
			// direction. With three waypoints the targets run 0, 1, 2, then 2 again after clamping
			// with way set to 1, then 1, 0, 1 and so on.
			if(dir.sqrMagnitude <= 0.01f )
			{
				if(way == 0)
					targetIndex++;
				else
					targetIndex--;

				if(targetIndex >= movePos.Length)
				{
					way = 1;
					targetIndex = movePos.Length-1;
				} 	
				else if(targetIndex <= 0)
				{
					way = 0;
					targetIndex = 0;
				}

				yield return new WaitForEndOfFrame();
			} 
			else 
			{
				dir.Normalize ();

				// Speed is in units per second.
				moveObject.position += dir * speed * Time.deltaTime;

				yield return new WaitForEndOfFrame();
			}
		}
	}




	#region Save Load


	public void SaveData( ref FileStream fs, ref BinaryWriter bw )
	{
		bw.Write (randomStart);
		bw.Write (randomSpeed);
		bw.Write (speed);

		bw.Write (movePos.Length);
		for(int i=0; i<movePos.Length; i++)
		{
			// Waypoint names must read "x_y" with integer parts. The first part is stored plus 7,
			// and LoadPostUpadte passes the stored pair unchanged to GetTransform.
			string[] splitedName = movePos [i].name.Split (new char[]{ '_' });

			int x = int.Parse (splitedName [0])+7;
			int y = int.Parse (splitedName [1]);

			bw.Write (x);
			bw.Write (y);
		}
	}

	/// <summary>
	/// Reads in exactly SaveData's order: two bools, a float, a count, then count x, y pairs.
	/// </summary>
	public void LoadData( ref Stream fs, ref BinaryReader br )
	{
		randomStart = br.ReadBoolean ();
		randomSpeed = br.ReadBoolean ();
		speed = br.ReadSingle ();


		int loadLength = br.ReadInt32 ();
		tempX = new int[ loadLength ];
		tempY = new int[ loadLength ];

		for(int i=0; i<loadLength; i++)
		{
			tempX [i] = br.ReadInt32();
			tempY [i] = br.ReadInt32();
		}
	}


	private int[] tempX;
	private int[] tempY;


	/// <summary>
	/// Needs LoadData to have run first, since it reads and then clears tempX and tempY.
	/// </summary>
	public void LoadPostUpadte( MapCreator mapCreator )
	{
		int loadLength = tempX.Length;
		movePos = new Transform[ loadLength ];

		for(int i=0; i<tempX.Length; i++)
		{
			int x = tempX [i];
			int y = tempY [i];

			movePos [i] = mapCreator.GetTransform (x, y);
		}

		tempX = null;
		tempY = null;

		transform.localPosition = Vector3.zero;
	}
		#endregion
}
