/*
 * A singleton that holds death effect objects placed ahead of time and shows the right one where
 * the player died. Init hides them all; Awake calls it once, and Player.Init calls it again for
 * each run. Each Play method moves one object to the given position and activates it.
 * PlayDeadParticle chooses by the currently selected character, with some characters sharing a
 * slot and any other character falling back to slot 0.
 */
using UnityEngine;

public class PlayerDeadParticle : MonoBehaviour 
{
	public static PlayerDeadParticle instance
	{ get; private set; }
	
	/// <summary>
	/// Slot 0 is used for water, 1 for magma and 2 for burn deaths.
	/// </summary>
	public GameObject[] particles;
	/// <summary>
	/// Uses indices 0 to 16, so a selected character with its own slot needs the array to reach
	/// that index.
	/// </summary>
	public GameObject[] destroyParticle;

	void Awake()
	{
		instance = this;
		Init();
	}

	public void Init()
	{
		for (int i=0; i<particles.Length; i++) 
		{
			particles[i].SetActive(false);
		}

		for (int i=0; i<destroyParticle.Length; i++) 
		{
			destroyParticle[i].SetActive(false);
		}
	}

	public void PlayDeadParticle(Vector3 position)
	{
		// Read at call time, so the effect matches the character selected now.
		int index = RecordManager.instance.characterIndex;

		/*역관*/if(index == (int)CHARACTERID.BULGURAI || index == (int)CHARACTERID.DADAK)
		{
			destroyParticle[1].transform.position = position;
			destroyParticle[1].SetActive(true);
		}
		// 각왕자
		else if(index == (int)CHARACTERID.GOA)
		{
			destroyParticle[2].transform.position = position;
			destroyParticle[2].SetActive(true);
		}		
		// 딸기 머리
		else if(index == (int)CHARACTERID.FARM)
		{
			destroyParticle[3].transform.position = position;
			destroyParticle[3].SetActive(true);
		}
		// 가래떡
		else if(index == (int)CHARACTERID.DDUCK || index == (int)CHARACTERID.DDUCK2)
		{
			destroyParticle[4].transform.position = position;
			destroyParticle[4].SetActive(true);
		}	
		// 뿅맨
		else if(index == (int)CHARACTERID.PYONGMAN)
		{
			destroyParticle[5].transform.position = position;
			destroyParticle[5].SetActive(true);
		}
		// 바나나 머리
		else if(index == (int)CHARACTERID.BANANA)
		{
			destroyParticle[6].transform.position = position;
			destroyParticle[6].SetActive(true);
		}		
		// 배우
		else if(index == (int)CHARACTERID.ACTSUK)
		{
			// ACTSUK uses slot 8 and SSGM slot 7, so the branch order does not follow slot order.
			destroyParticle[8].transform.position = position;
			destroyParticle[8].SetActive(true);
		}
		// 슈기 마기
		else if(index == (int)CHARACTERID.SSGM)
		{
			destroyParticle[7].transform.position = position;
			destroyParticle[7].SetActive(true);
		}
		// 카이타
		else if(index == (int)CHARACTERID.KAITA)
		{
			destroyParticle[9].transform.position = position;
			destroyParticle[9].SetActive(true);
		}		
		// 오왕이
		else if(index == (int)CHARACTERID.OHWAIT)
		{
			destroyParticle[10].transform.position = position;
			destroyParticle[10].SetActive(true);
		}
		// 가분수
		else if(index == (int)CHARACTERID.GABOON || index == (int)CHARACTERID.GABOON2)
		{
			destroyParticle[11].transform.position = position;
			destroyParticle[11].SetActive(true);
		}	
		// 라따뚜이
		else if(index == (int)CHARACTERID.RATATWOEE)
		{
			destroyParticle[12].transform.position = position;
			destroyParticle[12].SetActive(true);
		}
		// 이동손가락
		else if(index == (int)CHARACTERID.MOVEFINGER || index == (int)CHARACTERID.FINGER_FOOD)
		{
			destroyParticle[13].transform.position = position;
			destroyParticle[13].SetActive(true);
		}		
		// 으라찬바보
		else if(index == (int)CHARACTERID.URACHAN || index == (int)CHARACTERID.URACHANBABO)
		{
			destroyParticle[14].transform.position = position;
			destroyParticle[14].SetActive(true);
		}
		// 쪽팔λ
		else if(index == (int)CHARACTERID.JJOK || index == (int)CHARACTERID.LAMDA)
		{
			destroyParticle[15].transform.position = position;
			destroyParticle[15].SetActive(true);
		}
		// 바가지소년
		else if(index == (int)CHARACTERID.POP)
		{
			destroyParticle[16].transform.position = position;
			destroyParticle[16].SetActive(true);
		}		
		else
		{
			// Fallback for any character without its own branch.
			destroyParticle[0].transform.position = position;
			destroyParticle[0].SetActive(true);
		}
	}

	public void PlayDeadParticleWater(Vector3 position)
	{
		particles[0].transform.position = position;
		particles[0].SetActive(true);
	}

	public void PlayDeadParticleMagma(Vector3 position)
	{
		particles[1].transform.position = position;
		particles[1].SetActive(true);
	}
	
	public void PlayDeadParticleBurn(Vector3 position)
	{
		particles[2].transform.position = position;
		particles[2].SetActive(true);
	}
}
