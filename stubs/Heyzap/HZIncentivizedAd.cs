// Stand-in for the Heyzap ads plug-in: rewarded videos, watched to the end unless a test skips one.
namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static void fetch(string tag) => AdUnit.get("incentivized").fetch(tag);

		public static void show(string tag) => AdUnit.get("incentivized").show(tag, true);

		public static void ShowWithOptions(HZIncentivizedShowOptions options) => show(options.Tag);

		/// <summary>Test only: the player closes the next video before its end.</summary>
		public static void SkipNextVideoForTest() => AdUnit.get("incentivized").skipNext = true;

		public static void setDisplayListener(AdDisplayListener listener) => AdUnit.get("incentivized").listener = (state, tag) => listener(state, tag);
	}

	public class HZIncentivizedShowOptions
	{
		public string Tag { get; set; }
	}
}
