/*
 * Prefab lookup tables per visual style. Each getter turns STYLE into an index into styleDB, then
 * turns the tile, decoration or wall enum into an index into that StyleDB's array, so array order
 * must follow enum order.
 */
using UnityEngine;

public class MapTileDB : MonoBehaviour
{
	// outside Blocks
	public GameObject[] outsideBlocks;

	// outside Walls
	public GameObject[] outsideWalls;

	public StyleDB[] styleDB;

	public GameObject GetGround(STYLE style, TILESTYLE tileStyle)
	{
		int sIndex = (int) style;
		int tsIndex = (int) tileStyle;

		return styleDB[sIndex].groundBlocks[tsIndex];
	}

	public GameObject GetDecoration(STYLE style, DECOSTYLE tileStyle)
	{
		int sIndex = (int) style;
		int tsIndex = (int) tileStyle;

		return styleDB[sIndex].decorationBlocks[tsIndex];
	}

	public GameObject extraWall(STYLE style, WALL wallType)
	{
		int sIndex = (int) style;
		int tsIndex = (int)wallType;

		// Reads the per-style outsideWalls on StyleDB, not the outsideWalls array of this class.
		return styleDB[sIndex].outsideWalls[tsIndex];
	}

	// dekos outside
	public GameObject GetOutSideDecos(STYLE style)
	{
		int sIndex = (int) style;

		// Returns null for an empty list; otherwise the int Random.Range picks an index from 0 to
		// Length - 1.
		if (styleDB[sIndex].outsideDecosAuto.Length == 0)
			return null;

		int index = UnityEngine.Random.Range(0, styleDB[sIndex].outsideDecosAuto.Length);

		return styleDB[sIndex].outsideDecosAuto[index];
	}

	public GameObject GetStartField(STYLE style)
	{
		int sIndex = (int) style;

		return styleDB[sIndex].startField;
	}

	public GameObject GetTutorialField(STYLE style)
	{
		int sIndex = (int) style;

		return styleDB[sIndex].tutorialField;
	}
}

/// <summary>
/// One style's prefabs: groundBlocks by TILESTYLE, decorationBlocks by DECOSTYLE and outsideWalls
/// by WALL value.
/// </summary>
public class StyleDB : MonoBehaviour
{
	public GameObject startField;
	public GameObject tutorialField;

	public GameObject[] groundBlocks;
	public GameObject[] decorationBlocks;
	public GameObject[] outsideWalls;

	public GameObject[] outsideDecosAuto;
}

public class StyleEditorDB : MonoBehaviour
{

}

/// <summary>
/// Local offsets of each tile layer, indexed by TILESTYLE (groundDB) and DECOSTYLE (decorationDB).
/// </summary>
public class HeightDB : MonoBehaviour
{
	public Vector3[] groundDB;
	public Vector3[] decorationDB;
}
