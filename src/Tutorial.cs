/*
 * Trigger zone for one tutorial step. Below index 2, entering the trigger freezes time and shows
 * that step through TutorialManagert, and Update then waits for Fire1 to hide it, enable nextObj
 * and deactivate this object. At index 2 or above, entering records tutorial completion and
 * deactivates this object.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public int index;
	public GameObject nextObj;

	private bool showTuto = false;

	void OnTriggerEnter(Collider other)
	{
		if (index < 2)
		{
			Time.timeScale = 0;
			showTuto = true;
			TutorialManagert.instance.TutorialOn(index);
		}
		else
		{
			RecordManager.instance.SaveTutorial();
			gameObject.SetActive(false);
		}
	}

	void Update()
	{
		if (showTuto)
		{
			// Input is not scaled by Time.timeScale, so this button press is still detected while
			// time is frozen at 0.
			if (Input.GetButtonDown("Fire1"))
			{
				TutorialManagert.instance.TutorialOff();
				if (nextObj)
					nextObj.SetActive(true);
				gameObject.SetActive(false);
			}
		}
	}

}
