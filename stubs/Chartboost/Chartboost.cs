// Stand-in for the Chartboost ads plug-in: the "more apps" page shows on the next frame and is closed a few frames later.
using System;
using StandIns;

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static event Action<CBLocation> didDisplayMoreApps;
		public static event Action<CBLocation> didDismissMoreApps;

		public static void showMoreApps(CBLocation location)
		{
			UnityEngine.Debug.Log("Chartboost shows more apps");
			ServiceRunner.later(() =>
			{
				didDisplayMoreApps?.Invoke(location);
				ServiceRunner.later(() => didDismissMoreApps?.Invoke(location), ServiceRunner.ShowFrames);
			});
		}
	}

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}
}
