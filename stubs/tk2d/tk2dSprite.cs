// Stand-in for 2D Toolkit's tk2dSprite: a sprite that shows one name of its collection (filled by
// the host), with scale and colour.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public List<string> collection = new List<string>();	// the sprite names it can show
	public string spriteName;								// the one it shows
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;

	public void SetSprite(string name)
	{
		if (collection.Contains(name))
			spriteName = name;
		else
			Debug.LogError("tk2dSprite " + this.name + ": no sprite named " + name);
	}
}
