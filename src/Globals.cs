/// <summary>
/// Shared statics: pixels per world unit and the game's current timestep.
/// </summary>
public static class Globals
{
    public static int PIXELS_PER_UNIT = 100;
	public static float customDt;
}
