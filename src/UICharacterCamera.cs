/*
 * Shows exactly one of characters by deactivating them all and then activating the given index,
 * while length gives callers the count to keep that index in range.
 */
using UnityEngine;

public class UICharacterCamera : MonoBehaviour {

	public GameObject[] characters;

	public int length { get { return characters.Length; } }

	public void ShowCharacter(int index)
	{
		for (int i = 0; i < characters.Length; ++i)
		{
			characters[i].SetActive(false);	
		}

		characters[index].SetActive(true);
	}
}
