// Stand-in for NGUI's Localization: texts by key, loaded from `key = value` lines of a TextAsset.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	private static Dictionary<string, string> mTexts = new Dictionary<string, string>();

	public static void Load(TextAsset asset)
	{
		mTexts = new Dictionary<string, string>();
		foreach (string line in asset.text.Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq <= 0) continue;
			mTexts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	public static string Get(string key)
	{
		string text;
		return key != null && mTexts.TryGetValue(key, out text) ? text : key;
	}
}
