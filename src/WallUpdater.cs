using UnityEngine;

/// <summary>
/// A side wall that LineBlock.Init recolours each time its block is laid.
/// </summary>
public class WallUpdater : MonoBehaviour
{
	public Material[] materials;

	// Picks one of materials at random, so a block laid again looks different.
	public void UpdateMaterial()
	{
		GetComponent<Renderer>().material = materials[Random.Range(0, materials.Length)];
	}
}
