/*
 * Holds decoration prefab arrays and a serializable placement record. GetDeco returns a random
 * tree, and null for every other style.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class DecoInfo{
	public Mesh mesh;
	public Vector3 pos;
	public Vector3 eulerAngle;
	public bool randomRotate;
	public bool useCollider;
}

public class DecoDB : MonoBehaviour {
	
	public GameObject[] trees;
	public GameObject[] stones;
	public GameObject[] signalLamp;

	public GameObject GetDeco(DECO decoStyle){
		switch(decoStyle){
		case DECO.TREE:
			// The trees array must not be empty, because Random.Range(0, 0) gives 0 and index 0
			// then throws.
			return trees[Random.Range(0, trees.Length)];
		case DECO.STONE:
			
			break;
		case DECO.SIGNAL_LAMP:
			
			break;
		}
		return null;
	}
}
