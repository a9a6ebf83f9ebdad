/*
 * Rolls around local x once each physics step, at speed degrees per second.
 */
using UnityEngine;

public class RotateStone : MonoBehaviour 
{
	public float speed = 10f;

	void FixedUpdate()
	{
		transform.Rotate(Vector3.right * speed * Time.deltaTime, Space.Self);
	}

}
