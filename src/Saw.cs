/*
 * Drives a saw hazard along a loop of local waypoints and kills the player on any trigger contact.
 * After an initial delay, each leg lerps from the current position to way[i] at speed[i], pauses
 * time[i], then wraps to the next index. Reaching soundIndex plays the saw start sound. SaveData
 * and LoadData write and read the settings in one fixed binary order.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Parallel arrays: way[i] is a target, speed[i] scales how fast its leg runs and time[i] is the
/// pause after reaching it, so time and speed need at least as many entries as way.
/// </summary>
[System.Serializable]
public class SawInfo
{
	public Vector3[] way;
	public float[] time;
	public float[] speed;
}

public class Saw : MonoBehaviour
{
	public float delay;
	/// <summary>
	/// First waypoint to head for; it must be below way.Length.
	/// </summary>
	public int startIndex;
    
	public SawInfo sawInfo;
    /// <summary>
    /// Index whose leg start plays the saw start sound.
    /// </summary>
    public int soundIndex = 1;

    public float speed = 5f;
    
	void OnEnable()
	{
		StartCoroutine(SawProcess());
	}
    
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
            
			// deltaTime is the lerp fraction, so a leg lasts 1 / speed[i] seconds; speed 2 gives
			// half a second. Past 1, the saw waits and moves to the next index modulo way.Length;
			// for example index 2 of 3 wraps to 0.
			if(deltaTime > 1f)
			{
				yield return new WaitForSeconds(sawInfo.time[targetIndex]);
				targetIndex++;
				targetIndex = targetIndex % sawInfo.way.Length;

                if (targetIndex == soundIndex)
                    if (SoundManager.instance)
                        {
                            SoundManager.instance.PlaySFX(SFX.TRAP_SAWSTART, transform.position);
                        }

				deltaTime = 0f;
                // Each new leg starts from where the saw actually stopped.
                startPos = transform.localPosition;
                
                continue;

			}
			deltaTime += Time.deltaTime * sawInfo.speed[targetIndex];
			transform.localPosition = Vector3.Lerp(startPos, target, deltaTime);

            
			yield return new WaitForFixedUpdate();
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		Player.instance.Dead(DEADSTYLE.DESTROY, null);
	}

	/// <summary>
	/// delay, startIndex, soundIndex, then way, time and speed, each as a count and its values.
	/// LoadData reads them in this order.
	/// </summary>
	public void SaveData(ref FileStream fs, ref BinaryWriter bw)
	{
		bw.Write(delay);
		bw.Write(startIndex);
		bw.Write(soundIndex);

		bw.Write(sawInfo.way.Length);
		for(int i = 0; i < sawInfo.way.Length; i++)
		{
			bw.Write(sawInfo.way[i].x);
			bw.Write(sawInfo.way[i].y);
			bw.Write(sawInfo.way[i].z);
		}

		bw.Write(sawInfo.time.Length);
		for(int i = 0; i < sawInfo.time.Length; i++)
			bw.Write(sawInfo.time[i]);

		bw.Write(sawInfo.speed.Length);
		for(int i = 0; i < sawInfo.speed.Length; i++)
			bw.Write(sawInfo.speed[i]);
	}

	/// <summary>
	/// Replaces sawInfo, with each array sized by the count read just before its values.
	/// </summary>
	public void LoadData(ref Stream fs, ref BinaryReader br)
	{
		delay = br.ReadSingle();
		startIndex = br.ReadInt32();
		soundIndex = br.ReadInt32();

		sawInfo = new SawInfo();
		sawInfo.way = new Vector3[br.ReadInt32()];
		for(int i = 0; i < sawInfo.way.Length; i++)
			sawInfo.way[i] = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());

		sawInfo.time = new float[br.ReadInt32()];
		for(int i = 0; i < sawInfo.time.Length; i++)
			sawInfo.time[i] = br.ReadSingle();

		sawInfo.speed = new float[br.ReadInt32()];
		for(int i = 0; i < sawInfo.speed.Length; i++)
			sawInfo.speed[i] = br.ReadSingle();
	}
}
