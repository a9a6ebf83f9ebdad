/*
 * Positions a prebuilt block of rows at a given z and prepares it for play. Init refreshes the
 * materials of its bricks and walls, then hides the coin or places it. A coin is put on a random
 * brick or, half the time when any exist, on a random coinAble spot. A spot is rejected if a
 * StaticObstacle collider overlaps it, and after 10 rejected tries the coin stays hidden.
 */
using UnityEngine;

public class LineBlock : MonoBehaviour {

	public BrickMaterial[] bricks;
    public WallUpdater[] walls;
	public int lineCount = 0; //이 블록이 차지하는 라인의 갯수
	public Transform[] coinAble;

	private ParticleSystem[] ps;
	public Transform coin;

	void Start()
	{
        
        ps = GetComponentsInChildren<ParticleSystem>();
        for(int idx = 0; idx < ps.Length; ++idx)
			ps[idx].time = 100; //작동하지 않을 정도의 큰 값으로 time 조절
	}

	public void Init(int currentIdx , bool spawnCoin)
	{
		this.transform.position = new Vector3( 0 , 0 , currentIdx );
		if (bricks.Length > 0) {
			for(int i=0; i<bricks.Length; i++) {
				bricks[i].UpdateMaterial();
			}
		}
        if (walls.Length > 0)
        {
            for (int i = 0; i < walls.Length; i++)
            {
                walls[i].UpdateMaterial();
            }
        }
        


        // Blocks that get no coin hide it and return before any placement.
        if (!spawnCoin) {
			if(coin) coin.gameObject.SetActive(false);
			return;
		}


		if (coin != null) {

			coin.gameObject.SetActive(true);

			// Builds a mask holding only the StaticObstacle layer bit for the overlap test.
			int layerMask = 1 << LayerMask.NameToLayer("StaticObstacle");

			bool useCoinAblePos = false;
			// A coin on a coinAble spot is possible only when the array is non-empty, and then
			// with a 1 in 2 chance.
			if(coinAble.Length > 0)
				useCoinAblePos = Random.Range(0, 2) == 1;


			int tryCount = 0;
			while(tryCount < 10)
			{

				++tryCount;

				Transform t = null;

				//일반코인 위치를 사용
				if(!useCoinAblePos)
				{
					int index = Random.Range(0, bricks.Length);
					t = bricks[index].transform;
				}
				else	//코인이 갈 수 있는 위치를 사용(다리같은 장애물 위치를 추가)
				{
					if(coinAble.Length> 0)
					{
						int index = Random.Range(0, coinAble.Length);
						t = coinAble[index];
					}
					else
						return;
				}

				Vector3 coinPos = t.position;
				// The coin floats at height 0.5 above the chosen spot.
				coinPos.y = 0.5f;
				coin.position = coinPos;

				// Any StaticObstacle collider within 0.3 of the spot makes this try fail; the
				// first clear spot ends Init with the coin left there.
				Collider[] colliders = Physics.OverlapSphere(coinPos, 0.3f, layerMask);
				
				if(colliders.Length > 0)
					continue;
				else
					return;


			} //while(tryCount < 10)


			//시도 횟수를 넘겼으면 코인을 생성하지 않기로...
			if(tryCount >= 10)
				coin.gameObject.SetActive(false);
			
		}
		
	}
}
