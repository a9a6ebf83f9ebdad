/*
 * Slides this object vertically with iTween: it drops to y 3.5 with a bounce whenever it is
 * enabled, and when hidden it rises to y 15 and then switches itself off.
 */
using UnityEngine;
using System.Collections;

public class MeshMove : MonoBehaviour {

	System.Collections.Hashtable hash = new System.Collections.Hashtable();
	// Use this for initialization

	void OnEnable()
	{
		Show();
	}


	public void Hide()
	{
		iTween.StopByName("DownToTitle");
		
		hash.Clear();
		hash.Add("name","DownToTitle");
		hash.Add("y",15f);
		hash.Add("time",1f);
		hash.Add("easetype",iTween.EaseType.easeOutExpo);
		// iTween calls DeactiveObject by name when the move ends, so renaming that method breaks
		// the hide.
		hash.Add("oncomplete","DeactiveObject");
		
		
		iTween.MoveTo(transform.gameObject,hash);
		
	}
	
	public void Show()
	{
		iTween.StopByName("ShowTitle");
		
		hash.Clear();
		hash.Add("name","ShowTitle");
		hash.Add("y",3.5f);
		hash.Add("time",1f);
		hash.Add("easetype",iTween.EaseType.easeOutBounce);
		
		
		iTween.MoveTo(transform.gameObject,hash);
		
	}
	
	void DeactiveObject()
	{
		transform.gameObject.SetActive(false);
	}
	
}
