using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Runs its FireBallSet the way TrainManager runs a TrainSet: over and over, Init(hard) gives a
/// count and each of the first count fireballs in turn flies across in way. A fireball that touches
/// the player burns it.
/// </summary>
public class FireBallManager : MonoBehaviour
{
	public FireBallSet fireBallSet;
	public FIREBALLWAY way;
	public bool hard;

	void OnEnable()
	{
		StartCoroutine(FireBallProcess());
	}

	IEnumerator FireBallProcess()
	{
		// A start delay of 0–2 s keeps fireball tiles from starting together.
		yield return new WaitForSeconds(Random.Range(0, 2.0f));

		while(true)
		{
			int count = fireBallSet.Init(hard);
			fireBallSet.SetWay(way);

			for(int i = 0; i < count; i++)
				yield return StartCoroutine(FlyProcess(i));

			yield return new WaitForSeconds(Random.Range(1.5f, 2.0f));
		}
	}

	/// <summary>
	/// LEFT and RIGHT fly across the lanes, world x 7 to -1 or -1 to 7, in the fireball's own row;
	/// DOWN and UP fly along z, from 4 rows on one side of this tile to 4 rows on the other.
	/// </summary>
	IEnumerator FlyProcess(int index)
	{
		Transform fireBall = fireBallSet.GetTransform(index);

		Vector3 dir = Vector3.back;
		if(way == FIREBALLWAY.LEFT)
			dir = Vector3.left;
		else if(way == FIREBALLWAY.RIGHT)
			dir = Vector3.right;
		else if(way == FIREBALLWAY.UP)
			dir = Vector3.forward;

		Vector3 centre = fireBall.position;
		if(dir.x != 0)
			centre.x = 3f;
		else
			centre.z = transform.position.z;

		float speed = Random.Range(4f, 7f);
		fireBall.gameObject.SetActive(true);
		fireBallSet.OnFireBall(index);

		for(float d = -4f; d < 4f; d += speed * Time.deltaTime)
		{
			fireBall.position = centre + dir * d;

			if(Player.instance.IsCollisionWithPlayer(fireBall, 0.5f))
				Player.instance.Dead(DEADSTYLE.BURN);

			yield return new WaitForEndOfFrame();
		}

		fireBallSet.OffFireBall(index);
		fireBall.gameObject.SetActive(false);
	}

	/// <summary>
	/// The record is (int) way, then hard as a bool; LoadData reads them in this order.
	/// </summary>
	public void SaveData(ref FileStream fs, ref BinaryWriter bw)
	{
		bw.Write((int) way);
		bw.Write(hard);
	}

	public void LoadData(ref Stream fs, ref BinaryReader br)
	{
		way = (FIREBALLWAY) br.ReadInt32();
		hard = br.ReadBoolean();
	}
}
