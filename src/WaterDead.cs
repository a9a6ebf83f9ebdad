/*
 * Any collider that enters this trigger kills the Player singleton with deadStyle, which defaults
 * to WATER.
 */
using UnityEngine;

public class WaterDead : MonoBehaviour {

	public DEADSTYLE deadStyle = DEADSTYLE.WATER;
	

	void OnTriggerEnter(Collider other)
	{
		Player.instance.Dead(deadStyle, null);
	}
}
