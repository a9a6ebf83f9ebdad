/*
 * Holds the per-style editor database components assigned in the inspector.
 */
using UnityEngine;

public class MapEditorDB : MonoBehaviour 
{
	public StyleEditorDB[] styleDB;

	public Texture2D GetCurrentStyleMaterial(STYLE style, TILELAYER layer, int tileStyle)
	{
		return null;
	}
}
