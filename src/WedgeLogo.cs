/*
 * Runs the splash sequence. It starts loading scene 1 in the background with activation held back,
 * shows the first logo for two seconds, then switches to the second logo on a black background.
 * After two more seconds it waits for loading to finish and then activates the scene.
 */
using UnityEngine;
using System.Collections;

public class WedgeLogo : MonoBehaviour {

	public GameObject[] logo;

	IEnumerator Start()
	{
		AsyncOperation ao = Application.LoadLevelAsync(1);
		ao.allowSceneActivation = false;
		yield return new WaitForSeconds(2);

		logo[0].SetActive(false);
		logo[1].SetActive(true);
		Camera.main.backgroundColor = Color.black;

		yield return new WaitForSeconds(2);
		// While allowSceneActivation is false, progress stops at 0.9, so that value marks a fully
		// loaded scene; waiting for 1.0 would never finish.
		while (ao.progress < 0.9f)
			yield return new WaitForEndOfFrame();
		ao.allowSceneActivation = true;
	}
}
