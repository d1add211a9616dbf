// Stand-in for NGUI's UITweener: the base of the tweens. While enabled, Update moves tweenFactor
// over duration seconds and samples the value; at the end it samples the last value, disables
// itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	int direction = 1;

	// Sets the tweened value for factor f (0 = from, 1 = to).
	protected abstract void Sample(float f);

	void Update()
	{
		tweenFactor = Mathf.Clamp01(tweenFactor + direction * (duration > 0f ? Time.deltaTime / duration : 1f));
		Sample(tweenFactor);
		if (tweenFactor == (direction > 0 ? 1f : 0f))
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	// Plays from where it is towards the end (forward) or the beginning.
	public void Play(bool forward = true)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		tweenFactor = 0f;
		Sample(0f);
	}
}
