/*
 * Drives a set of fireballs, each with a mesh child and a glow grandchild, plus one particle
 * system and effect object per index. Awake caches those children by index and switches every
 * effect off, Init picks how many fireballs to use, and SetWay mirrors and repositions each glow
 * for a direction.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FireBallStruct{
	public Transform fireBallMesh;
	public Transform glowObject;
}

public class FireBallSet : MonoBehaviour {

	public Transform[] fireBalls;
	public ParticleSystem[] ps;
	public GameObject[] psObject;

	private Dictionary<int, FireBallStruct> dicFireBall = new Dictionary<int, FireBallStruct>();

	/// <summary>
	/// ps and psObject must be at least as long as fireBalls, since OffFireBall(i) indexes them for
	/// every fireball.
	/// </summary>
	void Awake(){
		for(int i=0;i<ps.Length;i++){
			ps[i].enableEmission = false;
		}
		for(int i=0;i<fireBalls.Length;i++){
			FireBallStruct fs = new FireBallStruct();
			fs.fireBallMesh = fireBalls[i].GetChild(0);
			fs.glowObject = fs.fireBallMesh.GetChild(0);

			// Keys run 0 to Length-1, which lets SetWay walk the dictionary by Count.
			dicFireBall.Add(i, fs);
			OffFireBall(i);
		}
	}

	/// <summary>
	/// n starts in 1..Length. With four fireballs, a normal-mode set below z 100 is capped at 2. In
	/// hard mode, a draw of 1 or 2 is redrawn as Range(2, 4) + 1, which gives 3 or 4.
	/// </summary>
	public int Init(bool forceHardMode){
		int n = Random.Range (0, fireBalls.Length) + 1;

		if(!forceHardMode){
			if(transform.position.z < 100 && n > 2){
				n = 2;
			}
		}else if(n <= 2){
			n = Random.Range(2, fireBalls.Length) + 1;
		}


		// Only the first fireball object is activated here, and the caller receives the count.
		fireBalls [0].gameObject.SetActive (true);
		return n;
	}

	public Transform GetTransform(int count){
		return fireBalls [count];
	}

	public void OnFireBall(int index){
		psObject [index].SetActive (true);
		ps [index].enableEmission = true;
	}

	public void OffFireBall(int index){
		psObject [index].SetActive (false);
		ps [index].enableEmission = false;
	}

	public void SetWay(FIREBALLWAY way){
		// The UP branch never resets the mesh scale, so a mirror left by an earlier LEFT call
		// stays in place.
		for (int i = 0; i < dicFireBall.Count; i++) {
			Transform fb = dicFireBall [i].fireBallMesh;
			Transform glow = dicFireBall [i].glowObject;

			if (way == FIREBALLWAY.LEFT) {
				fb.localScale = new Vector3(-1f, 1f, 1f);

				Vector3 v3 = glow.localPosition;
				v3.x = 0.67f;
				v3.z = 3.54f;
				glow.localPosition = v3;
				Vector3 eul = glow.localEulerAngles;
				eul.x = 45.87593f;
				eul.y = 159.75f;
				eul.z = 5.15f;
				glow.localEulerAngles = eul;
				Vector3 scale = glow.localScale;
				scale.x = 2.323164f;
				scale.y = 2.036346f;
				scale.z = 1.579512f;
				glow.localScale = scale;
			}else if (way == FIREBALLWAY.RIGHT) {
				// RIGHT only moves the glow's x position and keeps its rotation and scale from
				// before.
				fb.localScale = new Vector3(1f, 1f, 1f);
				Vector3 v3 = glow.localPosition;
				v3.x = -1.63f;
				glow.localPosition = v3;
			}else if (way == FIREBALLWAY.DOWN) {
				fb.localScale = new Vector3(1f, 1f, 1f);
				Vector3 v3 = glow.localPosition;
				v3.x = -4.16f;
				v3.z = -1.21f;
				glow.localPosition = v3;
				Vector3 eul = glow.localEulerAngles;
				eul.x = 45.87593f;
				eul.y = 69.74998f;
				eul.z = 4.905233f;
				glow.localEulerAngles = eul;
			}else if (way == FIREBALLWAY.UP) {
				Vector3 v3 = glow.localPosition;
				v3.x = 3.04f;
				v3.z = 1.2f;
				glow.localPosition = v3;
				Vector3 eul = glow.localEulerAngles;
				eul.x = 45.87593f;
				eul.y = -110.25f;
				eul.z = 4.905238f;
				glow.localEulerAngles = eul;
				Vector3 scale = glow.localScale;
				scale.x = 2.323164f;
				scale.y = 2.323165f;
				scale.z = 1.78705f;
				glow.localScale = scale;				
			}
		}
	}
}
