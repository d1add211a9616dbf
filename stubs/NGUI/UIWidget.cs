// Stand-in for NGUI's UIWidget: the base of the labels and sprites (colour, alpha, size, anchors).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint { public int absolute; }

	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// The alpha it shows with: its own times that of the widget it sits in, as NGUI's finalAlpha.
	public float finalAlpha
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
				if (t.GetComponent<UIWidget>() is UIWidget holder) return alpha * holder.finalAlpha;
			return alpha;
		}
	}

	// A plain widget has no source size to take, so it keeps its own; UILabel sizes to its text.
	public virtual void MakePixelPerfect() { }
}
