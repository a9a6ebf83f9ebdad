/*
 * Builds one row of the world at z equal to the given index, laying out 30 tiles from x = -10 to
 * 19. Tiles with x from 0 to 9 form the spawn area and use game bricks, and the rest use
 * background bricks. Init picks the row's style: green rows add trees, road rows later spawn cars
 * from Update, and water rows hold tiles only. A road row chooses one direction and speed for all
 * its cars. It then instantiates a random car prefab at an outer edge every instanceTime seconds.
 */
using UnityEngine;

public class Line : MonoBehaviour {
	
	public BrickDB brickDB;
	public DecoDB decoDB;
	
	public LINESTYLE _lineStyle;
	
	/// <summary>
	/// 0 sends cars from x = -10 moving right; 1 sends them from x = 10 moving left.
	/// </summary>
	private int way;
	/// <summary>
	/// Seconds accumulated toward the next car spawn.
	/// </summary>
	private float deltaTime = 0;
	public GameObject[] carObj;
	private float carSpeed = 1.0f;
	/// <summary>
	/// Seconds between car spawns on a road row.
	/// </summary>
	public float instanceTime = 1;
	
	/// <summary>
	/// Spawn position template for cars; Update only overrides x.
	/// </summary>
	public Vector3 basePos = Vector3.zero;
	
	/// <summary>
	/// Static and so shared by every Line; each Init overwrites it with that row's style.
	/// </summary>
	private static LINESTYLE _lastStyle = LINESTYLE.GREENLINE;
	
#region GREENLINE
	//공원 라인을 생성한다.
	void InitGreen (int currentIdx, bool noObjectInSpawnArea)
	{
		// The integer Random.Range excludes its maximum, so the cap is 1 to 4 trees.
		int treeNum = Random.Range(1, 5); //생성할 트리갯수
		int treecount = 0;
		bool even = true;
		
		// Tile variant depends on the parity of LineManager.lastLineIndex at call time: 4 gives
		// even = false and GREEN_ROAD2, while -9 (since -9 % 2 is -1) keeps even = true and
		// GREEN_ROAD1.
		if(LineManager.instance.lastLineIndex%2 == 0)
			even = false;
		
		//스폰영역을 포함해 -10~20까지 공원 타일을 생성한다.
		for(int idx = -10; idx < 20; idx++)
		{
			GameObject brickTemp = null;
			if(idx >= 0 && idx < 10)
			{
				//스폰영역안에 들어오면 스폰영역 타일을 사용
				if(even)
					brickTemp = brickDB.GetGameBrick (BRICK.GREEN_ROAD1);
				else
					brickTemp = brickDB.GetGameBrick (BRICK.GREEN_ROAD2);
			}
			else
			{
				//스폰영역밖에 있으면 배경 타일을 사용
				if(even)
					brickTemp = brickDB.GetBgBrick (BRICK.GREEN_ROAD1);
				else
					brickTemp = brickDB.GetBgBrick (BRICK.GREEN_ROAD2);
			}
			Vector3 pos = new Vector3(idx, 0 , currentIdx);
			GameObject temp = (GameObject)GameObject.Instantiate(brickTemp);
			temp.transform.position = pos;

			//스폰영역 왼쪽 끝과 오른쪽 끝에는 무조건 나무
			if((idx < 0 || idx >=10 ) && ( Random.Range(0, 5) == 0 || idx == -1 || idx == 10))
			{
				GameObject decoTemp = (GameObject)GameObject.Instantiate(decoDB.GetDeco(DECO.TREE));
				decoTemp.transform.position = pos;
				// Parenting the tree to its tile makes it go away when the tile or row is
				// destroyed.
				decoTemp.transform.parent = temp.transform;
			}

			//스폰영역 안에는 나무를 최대 생성갯수만큼만 생성
			if(!noObjectInSpawnArea && treecount < treeNum && idx >= 0 && idx < 10)
			{
				if(Random.Range(0, 5) == 0)
				{
					++treecount;
					GameObject decoTemp = (GameObject)GameObject.Instantiate(decoDB.GetDeco(DECO.TREE));
					decoTemp.transform.position = pos;
					decoTemp.transform.parent = temp.transform;
				}
			}

			temp.transform.parent = this.transform;
			// Tiles are named by their x index, for example "-10" or "9".
			temp.transform.name = idx + string.Empty;
		}
	}
	
#endregion
	
#region ROAD
	//차도 라인을 생성한다.
	void InitRoad( int currentIdx )
	{
		// Cars sit 0.2 below ground level on this row's z.
		basePos = new Vector3(0, -0.2f , currentIdx);
		
		way = Random.Range(0, 2);
		
		//초당 이동거리
		carSpeed = Random.Range(1.0f, 5.0f);
		
		// Starting part way into the timer spreads the first car of each lane.
		deltaTime = Random.Range(0f, instanceTime);
		
		
		//스폰영역을 포함해 -10~20까지 차도 타일을 생성한다.
		for(int idx = -10; idx < 20; idx++)
		{
			GameObject brickTemp = null;
			// C# remainders keep their sign, so -3 % 2 is -1 and odd negatives also count as not
			// even, so the two street variants alternate across the whole row.
			bool even = idx % 2 == 0;
			if(idx >= 0 && idx < 10)
			{
				//스폰영역안에 들어오면 스폰영역 타일을 사용
				if(even)
					brickTemp = brickDB.GetGameBrick (BRICK.STREET , 0);
				else
					brickTemp = brickDB.GetGameBrick (BRICK.STREET , 1);
			}
			else
			{
				//스폰영역밖에 있으면 배경 타일을 사용
				if(even)
					brickTemp = brickDB.GetBgBrick (BRICK.STREET, 0);
				else
					brickTemp = brickDB.GetBgBrick (BRICK.STREET, 1);
			}
			Vector3 pos = new Vector3(idx, -0.2f , currentIdx);
			
			GameObject temp = (GameObject)GameObject.Instantiate(brickTemp);
			
			// Road tiles are nudged 0.1 forward in z relative to the row.
			temp.transform.position = pos + Vector3.forward * 0.1f;
			temp.transform.parent = this.transform;
			temp.transform.name = idx + string.Empty;
			
		}
		
	}
	
#endregion
	
	public void Init( int currentIdx, bool noObjectInSpawnArea, LINESTYLE lineStyle )
	{
		
		this.transform.position = new Vector3( 0 , 0 , currentIdx );
		_lineStyle = lineStyle;
		// Updates the shared last style before the style's tiles are built.
		_lastStyle = _lineStyle;
		if(lineStyle == LINESTYLE.GREENLINE)
			InitGreen ( currentIdx , noObjectInSpawnArea );
		else if(lineStyle == LINESTYLE.ROAD)
			InitRoad( currentIdx );
		else if(lineStyle == LINESTYLE.WATER)
		{
			//스폰영역을 포함해 -10~20까지 물 타일을 생성한다.
			for(int idx = -10; idx < 20; idx++)
			{
				GameObject brickTemp = null;
				if(idx >= 0 && idx < 10)
				{
					//스폰영역안에 들어오면 스폰영역 타일을 사용
					brickTemp = brickDB.GetGameBrick (BRICK.WATER);
				}
				else
				{
					//스폰영역밖에 있으면 배경 타일을 사용
					brickTemp = brickDB.GetBgBrick (BRICK.WATER);
				}
				Vector3 pos = new Vector3(idx, -0.2f , currentIdx);
				
				GameObject temp = (GameObject)GameObject.Instantiate(brickTemp);
				
				temp.transform.position = pos + Vector3.forward * 0.1f;
				temp.transform.parent = this.transform;
				temp.transform.name = idx + string.Empty;
			}
		}
		
	}
	
	void Update()
	{
		// Only road rows spawn cars; other styles do nothing per frame.
		if(_lineStyle == LINESTYLE.ROAD)
		{
			deltaTime += Time.deltaTime;
			// The timer resets to 0 instead of subtracting, so with instanceTime 1 and 0.3 second
			// frames the spawn lands at 1.2 seconds and the leftover is dropped.
			if( deltaTime > instanceTime )
			{
				deltaTime = 0;
				
				// The integer Random.Range excludes carObj.Length, so any prefab index is valid,
				// but the array must not be empty.
				GameObject o = carObj[Random.Range(0, carObj.Length)];
				
				GameObject newCar = (GameObject)GameObject.Instantiate( o );
				
				// Each car prefab is expected to carry a Car component that takes the direction
				// and speed.
				Car car = newCar.GetComponent<Car>();
				
				
				
				Vector3 temp = basePos;
				
				if( way == 0 )
				{
					temp.x = -10;
					car.Init( Vector3.right, carSpeed );
				}
				else
				{
					temp.x = 10;
					car.Init( Vector3.left, carSpeed);
				}
				
				newCar.transform.position = temp;
				
			}
			
		}
	}
}
