using UnityEngine;
using System.Collections;

public class Saw : MonoBehaviour
{
	public float delay;
	public int startIndex;
    
	public SawInfo sawInfo;
    public int soundIndex = 1;

    public float speed = 5f;
    
	void OnEnable()
	{
		StartCoroutine(SawProcess());
	}
    
	/// <summary>
	/// After delay, moves between sawInfo.way points in local space. Progress rises by speed[i] per
	/// second, so speed 2 takes 0.5 s per leg. On arrival it waits time[i]. way, time and speed
	/// must have matching lengths.
	/// </summary>
	IEnumerator SawProcess()
	{
		yield return new WaitForSeconds(delay);
		
		int targetIndex = startIndex;
		Vector3 startPos = transform.localPosition;
		Vector3 target = sawInfo.way[targetIndex];
		float deltaTime = 0f;
		while(true)
		{
			target = sawInfo.way[targetIndex];
			Vector3 dir = target - transform.localPosition;
            
			if(deltaTime > 1f)
			{
				yield return new WaitForSeconds(sawInfo.time[targetIndex]);
				targetIndex++;
				// Wraps the index; with 3 points the order is 0, 1, 2, 0.
				targetIndex = targetIndex % sawInfo.way.Length;

                // The start sound plays when the saw begins heading to waypoint soundIndex.
                if (targetIndex == soundIndex)
                    if (SoundManager.instance)
                        {
                            SoundManager.instance.PlaySFX(SFX.TRAP_SAWSTART, transform.position);
                        }

				deltaTime = 0f;
                // The next leg starts from where the saw actually stopped.
                startPos = transform.localPosition;
                
                continue;

			}
			deltaTime += Time.deltaTime * sawInfo.speed[targetIndex];
			transform.localPosition = Vector3.Lerp(startPos, target, deltaTime);

            
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Any collider entering kills the player; nothing filters the collider.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		Player.instance.Dead(DEADSTYLE.DESTROY, null);
	}
}
