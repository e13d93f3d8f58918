// Stand-in for the Heyzap ads plug-in: one ad kind; an ad fetched for a tag is available for that tag; a shown one reports "show" on the next frame and its further states a few frames apart.
using System;
using System.Collections.Generic;
using StandIns;

namespace Heyzap
{
	internal class AdUnit
	{
		readonly HashSet<string> _available = new HashSet<string>();
		public bool showing;
		public bool skipNext;
		public Action<string, string> listener;

		public static AdUnit get(string kind) => ServiceRunner.state<AdUnit>("heyzap." + kind);

		public void fetch(string tag)
		{
			_available.Add(tag);
			report(new[] { "available" }, 0, tag);
		}

		public void show(string tag, bool rewarded)
		{
			if (!_available.Remove(tag))
			{
				report(new[] { "failed" }, 0, tag);
				return;
			}
			showing = true;
			UnityEngine.Debug.Log("Heyzap shows " + (rewarded ? "a video" : "an ad") + " for " + tag);
			string result = skipNext ? "incentivized_result_incomplete" : "incentivized_result_complete";
			skipNext = false;
			report(rewarded ? new[] { "show", result, "hide" } : new[] { "show", "hide" }, 0, tag);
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
			}, index == 0 ? 1 : ServiceRunner.ShowFrames);
		}
	}
}
