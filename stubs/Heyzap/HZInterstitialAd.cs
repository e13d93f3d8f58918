// Stand-in for the Heyzap ads plug-in: interstitial ads.
namespace Heyzap
{
	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);

		public static void fetch(string tag) => AdUnit.get("interstitial").fetch(tag);

		public static void show(string tag) => AdUnit.get("interstitial").show(tag, false);

		public static void setDisplayListener(AdDisplayListener listener) => AdUnit.get("interstitial").listener = (state, tag) => listener(state, tag);
	}
}
