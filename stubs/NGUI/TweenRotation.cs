// Stand-in for NGUI's TweenRotation: turns a widget; with nothing drawn only its timing is kept.
public class TweenRotation : UITweener
{
	protected override void OnUpdate(float factor, bool isFinished)
	{
	}
}
