/*
 * Spins around local z at speed degrees per second; each enable first restores the rotation
 * captured in Awake.
 */
using UnityEngine;
using System.Collections;

public class RotateCharacter : MonoBehaviour 
{
	Vector3 localRot;
	public float speed = 100f;

	void Awake()
	{
		localRot = transform.localEulerAngles;
	}

	void OnEnable()
	{
		StartCoroutine(RotateUpdate());
	}
    
	IEnumerator RotateUpdate()
	{
		transform.localEulerAngles = localRot;
		
		while(true)
		{
			transform.Rotate(Vector3.forward * speed * Time.deltaTime);

			yield return new WaitForEndOfFrame();
		}
	}

}
