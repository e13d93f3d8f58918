// Stand-in for NGUI's UIProgressBar: a bar holding a value from 0 to 1.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	private float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp(value, 0f, 1f); }
	}
}
