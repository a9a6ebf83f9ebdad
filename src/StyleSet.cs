/*
 * Switches which styleSetting object is active, indexing the array by STYLE value; a currentStyle
 * of -1 means none has been switched on yet.
 */
using UnityEngine;

public enum STYLE {
	DUNGEON,
	TOMB,
}



public class StyleSet : MonoBehaviour {

	public GameObject[] styleSetting;
	private int currentStyle = -1;		



	public void UpdateStyleSetting( STYLE newStyle )
	{
		if(currentStyle == (int)newStyle)
			return;

		if(currentStyle >= 0)
			styleSetting [currentStyle].SetActive (false);


		currentStyle = (int)newStyle;

		styleSetting [currentStyle].SetActive (true);
	}





}
