using UnityEngine;
using System.IO;

/// <summary>
/// The bridge piece of a BRIDGE_H_MIDDLE or DOWN_FLOOR tile. A level sets nothing on it, so
/// its record in the level data is empty.
/// </summary>
public class BrokenBridge : MonoBehaviour
{
	public void SaveData(ref FileStream fs, ref BinaryWriter bw)
	{
	}

	public void LoadData(ref Stream fs, ref BinaryReader br)
	{
	}
}
