/*
 * Keeps this object trailing the player transform: after each frame it copies the player's
 * position, pins the height to y and shifts forward by z.
 */
using UnityEngine;
using System.Collections;

public class FollowCharacter : MonoBehaviour {

    public Transform playerTr;
    public float y = 0.18f;
    public float z = 0.18f;

    IEnumerator Start()
    {
        while (true)
        {
            Vector3 temp = playerTr.position;
            temp.y = this.y;
            temp.z += this.z;
            transform.position = temp;

            yield return new WaitForEndOfFrame();
        }

   
    }
	
}
