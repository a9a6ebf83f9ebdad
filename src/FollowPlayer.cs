/*
 * Defines a component whose Start and Update do nothing.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}
}
