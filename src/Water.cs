/*
 * Scales a water particle effect's emission to the object's size and saves its placement and scale
 * to a binary map file. LoadData restores both and recomputes the rate.
 */
using UnityEngine;
using System.IO;

public class Water : MonoBehaviour {

	public ParticleSystem ps;


	void OnEnable()
	{
		UpdateRateByScale ();
	}

	void UpdateRateByScale()
	{
		Vector3 scale = transform.localScale;
		float min = Mathf.Min (scale.x, scale.y);

		// The rate follows the smaller of the x and y scales, clamped to 1..3: scale (5, 2) gives
		// 2, and scale (0.5, 4) gives 1.
		ps.emissionRate = Mathf.Clamp (min, 1f, 3f);
	}




	#region Save Load

	public void SaveData( ref FileStream fs, ref BinaryWriter bw )
	{
		Vector3 pos = transform.localPosition;
		bw.Write (pos.x);
		bw.Write (pos.z);


		Vector3 scale = transform.localScale;
		bw.Write (scale.x);
		bw.Write (scale.y);

	}


	public void LoadData( ref Stream fs, ref BinaryReader br )
	{
		float posX = br.ReadSingle();
		float posZ = br.ReadSingle();

		Vector3 pos = transform.localPosition;
		pos.x = posX;
		pos.z = posZ;

		transform.localPosition = pos;




		float scaleX = br.ReadSingle();
		float scaleY = br.ReadSingle();

		// Z scale is not stored and is always restored as 1.
		Vector3 scale = new Vector3 (scaleX, scaleY, 1f);
		transform.localScale = scale;

		UpdateRateByScale ();
	}

	#endregion
}
