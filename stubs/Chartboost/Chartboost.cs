// Stand-in for the Chartboost ads plug-in: the "more apps" page shows and is dismissed on the following frames.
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
			ServiceRunner.later(() =>
			{
				didDisplayMoreApps?.Invoke(location);
				ServiceRunner.later(() => didDismissMoreApps?.Invoke(location));
			});
		}
	}

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}
}
