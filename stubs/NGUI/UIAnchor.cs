// Stand-in for NGUI's UIAnchor: each frame pins its object to a side of the screen plus
// pixelOffset (through Camera.main), keeping its z.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { Bottom, Top, Center }

	public Side side = Side.Center;
	public Vector2 pixelOffset;

	void Update()
	{
		float y = side == Side.Bottom ? 0f : side == Side.Top ? Screen.height : Screen.height * 0.5f;
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f + pixelOffset.x, y + pixelOffset.y, 0f));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}
}
