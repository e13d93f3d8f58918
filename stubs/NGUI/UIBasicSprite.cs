// Stand-in for NGUI's UIBasicSprite: the base of the sprite and texture widgets, with a fill amount.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	private float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
	}
}
