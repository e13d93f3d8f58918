// Stand-in for NGUI's UIPanel: holds an alpha and a clipping rectangle (center and size) moved by a clip offset.
using UnityEngine;

public class UIPanel : UIRect
{
	public Vector2 clipOffset;

	private float mAlpha = 1f;
	private Vector2 mClipCenter;
	private Vector2 mClipSize;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp(value, 0f, 1f); }
	}

	public void SetRect(float x, float y, float width, float height)
	{
		mClipCenter = new Vector2(x, y);
		mClipSize = new Vector2(width, height);
	}

	public Vector2 GetViewSize()
	{
		if (mClipSize.x > 0f && mClipSize.y > 0f) return mClipSize;
		return new Vector2(Screen.width, Screen.height);
	}
}
