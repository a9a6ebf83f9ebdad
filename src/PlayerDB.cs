using UnityEngine;
using System.Xml.Serialization;

public class PlayerDB : MonoBehaviour {

	public GameObject[] players;

	/// <summary>
	/// The enum value is the array index, so players must follow CHARACTERID's order.
	/// </summary>
	public GameObject GetPlayer(CHARACTERID player){
		return players [(int)player];
	}

}
