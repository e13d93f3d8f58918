// Stand-in for NGUI's TweenAlpha: fades the AnimatedAlpha, widget or panel on the same object from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float value = Mathf.Lerp(from, to, factor);
		AnimatedAlpha animated = GetComponent<AnimatedAlpha>();
		if (animated != null)
		{
			animated.alpha = value;
			return;
		}
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = value;
	}
}
