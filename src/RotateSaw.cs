/*
 * Spins around the up axis at speed degrees per second, stepping once after each physics step
 * while enabled.
 */
using UnityEngine;
using System.Collections;

public class RotateSaw : MonoBehaviour 
{
	public float speed = 10f;
	
	void OnEnable()
	{
		StartCoroutine(RotateProcess());
	}
	
	IEnumerator RotateProcess()
	{
		while(true)
		{
			transform.Rotate(Vector3.up * speed * Time.deltaTime);
			yield return new WaitForFixedUpdate();
		}
	}

}
