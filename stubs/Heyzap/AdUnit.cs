// Stand-in for the Heyzap ads plug-in: one ad kind; a fetched ad is available, and showing it reports its states on the following frames.
using System;
using StandIns;

namespace Heyzap
{
	internal class AdUnit
	{
		bool _available;
		public bool showing;
		public Action<string, string> listener;

		public static AdUnit get(string kind) => ServiceRunner.state<AdUnit>("heyzap." + kind);

		public void fetch(string tag)
		{
			_available = true;
			report(new[] { "available" }, 0, tag);
		}

		public void show(string tag, bool rewarded)
		{
			if (!_available)
			{
				report(new[] { "failed" }, 0, tag);
				return;
			}
			_available = false;
			showing = true;
			report(rewarded ? new[] { "show", "incentivized_result_complete", "hide" } : new[] { "show", "hide" }, 0, tag);
		}

		void report(string[] states, int index, string tag)
		{
			ServiceRunner.later(() =>
			{
				if (states[index] == "hide")
					showing = false;
				listener?.Invoke(states[index], tag);
				if (index + 1 < states.Length)
					report(states, index + 1, tag);
			});
		}
	}
}
