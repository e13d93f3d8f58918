/// <summary>
/// The way into another area (a cave mouth, a pipe, an exit): passing it switches to its area.
/// </summary>
public class AreaEntrance : Pickup
{
	public eArea area;

	public override void objectUpdate()
	{
		checkUpdate();
	}

	protected override void onPick()
	{
		Singleton<GameLogic>.Instance.switchArea(area);
	}
}
