// Stand-in for the Heyzap ads plug-in: a showing ad takes the back key.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public static bool onBackPressed() => AdUnit.get("interstitial").showing || AdUnit.get("incentivized").showing;
	}
}
