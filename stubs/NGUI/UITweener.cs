// Stand-in for NGUI's tweeners (UITweener, TweenColor, TweenScale): while enabled, a tween moves from
// 'from' to 'to' over 'duration' seconds, one step each frame, and turns itself off at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	float mFactor;

	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(0f);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	protected void Update()
	{
		mFactor += (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration;
		OnUpdate(Mathf.Clamp01(mFactor));
		if (mFactor >= 1f) enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

// Tweens the colour of the widget on its object (value keeps the current colour).
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	public Color value = Color.white;

	protected override void OnUpdate(float factor)
	{
		value = Color.Lerp(from, to, factor);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = value;
	}
}

// Tweens the local scale of its object.
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
