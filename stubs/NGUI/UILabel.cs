// Stand-in for NGUI's UILabel: a widget showing a text at a font size.
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}
