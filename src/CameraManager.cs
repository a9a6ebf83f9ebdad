using UnityEngine;

/// <summary>
/// Singleton camera rig, disabled until loading ends. While enabled it follows the furthest row
/// the player has reached, which sets the score.
/// </summary>
public class CameraManager : MonoBehaviour
{
	public static CameraManager instance { get; private set; }

	Vector3 startPos;
	Transform target;

	void Awake()
	{
		instance = this;
		startPos = transform.position;
	}

	// Puts the camera back at its start for a new run.
	public void Init()
	{
		transform.position = startPos;
	}

	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
	}

	/// <summary>
	/// Called after a landing. The player starts at z -4, so row z + 4 is the score, which only
	/// rises; the course is laid on ahead of it.
	/// </summary>
	public void SetCameraPos()
	{
		int score = Mathf.RoundToInt(target.position.z) + 4;
		if(score > RecordManager.instance.score)
			RecordManager.instance.score = score;

		LineBlockManagerNew.instance.CreateNewLine(score);
	}

	// The score counts rows from the start, so the camera eases to its start moved on by the score.
	void LateUpdate()
	{
		transform.position = Vector3.Lerp(transform.position, startPos + Vector3.forward * RecordManager.instance.score, Time.deltaTime * 5f);
	}
}
