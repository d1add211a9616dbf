// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object, or of its
// SpriteRenderer when there is no widget.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float f)
	{
		float a = Mathf.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.alpha = a;
			return;
		}
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		Color c = sr.color;
		c.a = a;
		sr.color = c;
	}
}
