using UnityEngine;
using System.Xml.Serialization;

public class PlayerDB : MonoBehaviour {

	public GameObject[] players;

	/// <summary>
	/// The enum value is the array index, so players must follow PLAYER's order.
	/// </summary>
	public GameObject GetPlayer(PLAYER player){
		return players [(int)player];
	}

}
