// Stand-in for NGUI's UISprite (an atlas sprite widget, known by its sprite name) and UI2DSprite.
public class UISprite : UIWidget
{
	public string spriteName;
}

public class UI2DSprite : UIWidget { }
