/*
 * Maps a road style to a brick prefab from inspector-filled arrays, with a game layer and a
 * background layer per style. The green styles pick a random entry and ignore index, while street
 * and water use index directly.
 */
using UnityEngine;
using System.Xml.Serialization;

public class BrickDB : MonoBehaviour {

	[Header("GreenRoad 1")]
	public GameObject[] green1_GameObject;
	public GameObject[] green1_BgObject;

	[Header("GreenRoad 2")]
	public GameObject[] green2_GameObject;
	public GameObject[] green2_BgObject;

	[Header("Street Road")]
	public GameObject[] street_GameObject;
	public GameObject[] street_BgObject;

	[Header("Water")]
	public GameObject[] water_GameObject;
	public GameObject[] water_BgObject;

	[Header("Train")]
	public GameObject[] train_GameObject;
	public GameObject[] train_BgObject;

	/// <summary>
	/// Any style without a case, such as TRAIN, falls through to null. For street and water, index
	/// must lie within that style's array.
	/// </summary>
	public GameObject GetGameBrick(BRICK brickStyle, int index){
		switch(brickStyle){
		case BRICK.GREEN_ROAD1:
			return green1_GameObject[Random.Range(0, green1_GameObject.Length)];
		case BRICK.GREEN_ROAD2:
			return green2_GameObject[Random.Range(0, green2_GameObject.Length)];
		case BRICK.STREET:
			return street_GameObject[index];
		case BRICK.WATER:
			return water_GameObject[index];
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetGameBrick but reads the background arrays, and gives null for the same unhandled
	/// styles.
	/// </summary>
	public GameObject GetBgBrick(BRICK brickStyle, int index){
		switch(brickStyle){
		case BRICK.GREEN_ROAD1:
			return green1_BgObject[Random.Range(0, green1_GameObject.Length)];
		case BRICK.GREEN_ROAD2:
			return green2_BgObject[Random.Range(0, green2_GameObject.Length)];
		case BRICK.STREET:
			return street_BgObject[index];
		case BRICK.WATER:
			return water_BgObject[index];
		}
		return null;
	}
}
