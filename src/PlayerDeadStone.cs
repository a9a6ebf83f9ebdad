/*
 * While enabled, checks after each physics step whether the player is within 0.5 on x and z, and
 * kills it with DESTROY.
 */
using UnityEngine;
using System.Collections;

public class PlayerDeadStone : MonoBehaviour
{
	void OnEnable()
	{
		StartCoroutine(CheckLogic());
	}

	IEnumerator CheckLogic()
	{
		while(true)
		{
			if(Player.instance.IsCollisionWithPlayer(transform,0.5f))
			{
				Player.instance.Dead(DEADSTYLE.DESTROY,null);
				// After a kill the check loop stops until the object is enabled again.
				StopAllCoroutines();
			}
			yield return new WaitForFixedUpdate();
		}
	}
}
