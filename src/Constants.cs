/// <summary>
/// Game-wide settings: ad placement tags, shop scroll geometry, device quality flags and service ids.
/// </summary>
public static class Constants
{
	public const string HZ_BOOTUP_TAG = "bootup";
	public const string HZ_GAMEOVER_TAG = "gameover";
	public const string HZ_HEARTS_TAG = "hearts";
	public const string HZ_BANANAS_TAG = "bananas";
	public const string HZ_SKIP_MISSION_TAG = "skipmission";

	/// <summary>
	/// Y of the shop scroll view's centre (clip offset 0); the list rests at GUI_SCROLL_CONTENT_OFFSET_Y when
	/// scrolled to its top.
	/// </summary>
	public const float scrollContentStartY = -40f;
	public const float GUI_SCROLL_CONTENT_OFFSET_Y = -40f;

	/// <summary>
	/// High-quality build: background ambience loops on, no "connecting" popup at start.
	/// </summary>
	public static bool useHQ = false;
	/// <summary>
	/// Low-memory device: no automatic sign-in and no cloud save.
	/// </summary>
	public static bool hasLowMemory = false;

	/// <summary>
	/// The platform's id for one of the game's leaderboard or achievement ids; the service is set up with
	/// the game's own ids.
	/// </summary>
	public static string getRealServiceID(string id)
	{
		return id;
	}
}
