/*
 * Singleton that shows one of two tutorial panels by index. TutorialOff hides both panels and sets
 * the time scale back to 1, undoing the pause set by Tutorial.
 */
using UnityEngine;

public class TutorialManagert : MonoBehaviour {

	public static TutorialManagert instance { get; private set; }
	public GameObject tuto1;
	public GameObject tuto2;

	void Awake()
	{
		instance = this;
	}

	public void TutorialOn(int index)
	{
		// Only 0 and 1 show a panel; any other index leaves both hidden.
		if (index == 0)
		{
			tuto1.SetActive(true);
		}
		else if (index == 1)
		{
			tuto2.SetActive(true);
		}
	}

	public void TutorialOff()
	{
		tuto1.SetActive(false);
		tuto2.SetActive(false);
		Time.timeScale = 1.0f;
	}
}
