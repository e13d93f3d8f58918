/// <summary>
/// A floor the character runs on: its top is the object's y, from its x to x + width.
/// </summary>
public class Platform : BKObject
{
	public eArea area;
	public float width = 1f;

	public override void onInit()
	{
		halfSize = width;
	}
}
