// Stand-in for NGUI's UILabel: a text widget (text, font size; pixel-perfect sizes it to the text).
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;

	// One square cell of fontSize per character, one line high.
	public override void MakePixelPerfect()
	{
		width = text.Length * fontSize;
		height = fontSize;
	}
}
