/*
 * Rolls one or two stones along a path of waypoint transforms, sending each back to the first
 * waypoint after a pause, and stores the settings and path in a binary map file. OnEnable rolls a
 * random wait time and speed when asked and starts one MoveStone coroutine per stone. LoadData
 * fills temporary coordinate arrays that LoadPostUpadte later turns into transforms through
 * MapCreator.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public class StoneBallNew : MonoBehaviour {

	public Transform[] stone;
	public Transform[] wayList;

	[Range(1,2)]
	public int useStoneCount = 1;

	public bool randomPower = true;
	public int movespeed = 5;
	public bool randomWaitTime;
	public float waitTime = 1f;



	void OnEnable()
	{
        int power = movespeed;
		int stoneFirstOut = Random.Range (1, 4);


		// The int overloads of Random.Range exclude the upper bound, so waitTime becomes 1, 2 or 3
		// and power 3 to 6.
		if(randomWaitTime)
		{
			waitTime = Random.Range (1, 4);
		}


		if(randomPower)
		{
			power = Random.Range (3, 7);
		}
	
		StartCoroutine( MoveStone (0, power)  );

		
		// Both stones share one power value; stone 1 is shown and moved only when useStoneCount is
		// 2.
		if(useStoneCount >= 2)
		{
			stone [1].gameObject.SetActive (true);
			StartCoroutine( MoveStone (1, power)  );
		}
		else
		{
			stone [1].gameObject.SetActive (false);
		}
	}


	IEnumerator MoveStone( int index, int power )
	{
		// The stone is parked far to the side until its delay ends. Stone 1 waits waitTime plus
		// waitTime more, so it trails stone 0 by one waitTime.
		stone [index].localPosition = new Vector3 (-100f, 0, 0);

		yield return new WaitForSeconds (waitTime);

		if(index != 0)
			yield return new WaitForSeconds (waitTime * index);

		Vector3 startPos = wayList [0].position;
		stone [index].position = startPos;

		bool changeRot = false;

		int wayIndex = 0;
		while( true )
		{
			if( wayIndex < wayList.Length )
			{
				Vector3 wayPos = wayList [wayIndex].position;
				// Waypoint heights are ignored: each target is flattened to y = 0.
				wayPos.y = 0;


				if( (wayPos - stone[index].position).sqrMagnitude < 0.01f  )
				{
					wayIndex++;

					// After the last waypoint the stone goes back to the start, stays hidden for
					// waitTime, then runs the path again.
					if(wayIndex >= wayList.Length)
					{
						wayIndex = 0;

						stone [index].position = startPos;
						stone [index].gameObject.SetActive (false);

						yield return new WaitForSeconds (waitTime);

						stone [index].gameObject.SetActive (true);
					}
					else
					{
						changeRot = true;
					}
				}
				else
				{
					Vector3 dir = wayPos - stone [index].position;
					dir.Normalize ();

					stone [index].position += dir * Time.deltaTime * power;

					// changeRot is set only on reaching a middle waypoint, so the stone turns to
					// face each new leg but keeps its rotation on the first one.
					if(changeRot)
					{
						changeRot = false;
						stone [index].rotation = Quaternion.LookRotation (dir);
					}

					yield return new WaitForFixedUpdate ();
				}
			}
			else
				yield return new WaitForFixedUpdate ();
		}
	}


	#region Save Load


	public void SaveData( ref FileStream fs, ref BinaryWriter bw )
	{
		bw.Write (useStoneCount);
		bw.Write (randomPower);
		bw.Write (movespeed);
		bw.Write (randomWaitTime);
		bw.Write (waitTime);

		// useStoneCount is written twice, and LoadData reads it twice at the same spot, so both
		// sides must change together.
		bw.Write (useStoneCount);

		bw.Write (wayList.Length);
		for(int i=0; i<wayList.Length; i++)
		{
			string[] splitedName = wayList [i].name.Split (new char[]{ '_' });

			int x = int.Parse (splitedName [0])+7;
			int y = int.Parse (splitedName [1]);

			bw.Write (x);
			bw.Write (y);
		}
	}

	public void LoadData( ref Stream fs, ref BinaryReader br )
	{
		useStoneCount = br.ReadInt32 ();
		randomPower = br.ReadBoolean ();
		movespeed = br.ReadInt32 ();
		randomWaitTime = br.ReadBoolean ();
		waitTime = br.ReadSingle ();

		useStoneCount = br.ReadInt32 ();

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
	/// Requires LoadData to have run, since it reads and then clears tempX and tempY.
	/// </summary>
	public void LoadPostUpadte( MapCreator mapCreator )
	{
		int loadLength = tempX.Length;
		wayList = new Transform[ loadLength ];

		for(int i=0; i<tempX.Length; i++)
		{
			int x = tempX [i] ;
			int y = tempY [i];

			wayList [i] = mapCreator.GetTransform (x, y);
		}

		tempX = null;
		tempY = null;
	}
	#endregion
}
