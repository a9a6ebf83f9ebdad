using UnityEngine;
using System.IO;

/// <summary>
/// The button of a BUTTON_TO_DOOR tile. A level sets nothing on it, so its record in the level
/// data is empty.
/// </summary>
public class DoorButton : MonoBehaviour
{
	public void SaveData(ref FileStream fs, ref BinaryWriter bw)
	{
	}

	public void LoadData(ref Stream fs, ref BinaryReader br)
	{
	}
}
