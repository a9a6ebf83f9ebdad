/*
 * Kills the player with deadStyle whenever any collider enters this trigger.
 */
using UnityEngine;

public class PlayerDead : MonoBehaviour
{
	public DEADSTYLE deadStyle = DEADSTYLE.WATER;
    
	void OnTriggerEnter (Collider other)
	{
		Player.instance.Dead(deadStyle, null);
	}
}
