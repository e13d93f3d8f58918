// Stand-in for NGUI's UIWidget: a drawn rectangle with a color, an alpha and a size in pixels.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	private int mWidth = 100;
	private int mHeight = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(mWidth, mHeight); }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}
}
