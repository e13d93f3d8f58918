using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the previous version's save for ProfileManager's one-time migration. That version kept
/// each group as a dictionary under the group names CloudManager still lists; locally that is one
/// PlayerPrefs string per group holding its pairs as a flat JSON object, e.g. playerStats =
/// {"ps_0":1200,"ps_1":800}. Keys are the group's prefix plus the OldDataIndex number; mega
/// boosts are named.
/// </summary>
public class LoadOldData
{
	public enum LoadedDataResult
	{
		LDS_NoData,
		LDS_DataLoadedOK
	}

	/// <summary>
	/// By OldDataIndex BOOST number; CloudManager names four of them, and 0 is the golden hearts.
	/// </summary>
	private static readonly string[] _megaBoostKeys = { "GoldenHearts", "RemoveAds", "MegaSale", "LuckyCharm", "GoldenBanana", "GoldenHeartsMissionGiftNovember", "IAPs_Total" };

	public LoadedDataResult _loadingState = LoadedDataResult.LDS_NoData;
	public int[] _playerStats = new int[(int)OldDataIndex.STAT_BANANAS_WITH_TREASURE + 1];
	public int[] _playerConfig = new int[(int)OldDataIndex.CONFIG_INTERSTITIONALS_OFF + 1];
	public int[] _megaBoosts = new int[(int)OldDataIndex.BOOST_ITEM_IAPS_TOTAL + 1];
	public int[] _hatInfo = new int[(int)OldDataIndex.HAT_HAT38 + 1];
	public int[] _parachuteInfo = new int[(int)OldDataIndex.PARACHUTE_GOLDENRAINBOW + 1];
	public int[] _itemsList = new int[(int)OldDataIndex.ITEM_BANANA_DASH + 1];
	public int[] _missionInfo = new int[(int)OldDataIndex.MISSION_OBSTACLESBANANADASH + 1];

	/// <summary>
	/// Every group is read; any one of them present means there is an old save.
	/// </summary>
	public void loadData()
	{
		bool found = readGroup("playerStats", "ps_", _playerStats);
		found |= readGroup("playerConfig", "pc_", _playerConfig);
		found |= readGroup("megaBoosts", null, _megaBoosts);
		found |= readGroup("playerHats", "ph_", _hatInfo);
		found |= readGroup("playerParachutes", "pp_", _parachuteInfo);
		found |= readGroup("playerItems", "pi_", _itemsList);
		found |= readGroup("achievements", "mi_", _missionInfo);
		_loadingState = found ? LoadedDataResult.LDS_DataLoadedOK : LoadedDataResult.LDS_NoData;
	}

	/// <summary>
	/// A key the group lacks leaves its value at 0.
	/// </summary>
	private static bool readGroup(string group, string prefix, int[] values)
	{
		if (!PlayerPrefs.HasKey(group))
		{
			return false;
		}
		Dictionary<string, int> pairs = new Dictionary<string, int>();
		foreach (string pair in PlayerPrefs.GetString(group).Trim('{', '}', ' ').Split(','))
		{
			string[] keyValue = pair.Split(':');
			int value;
			if (keyValue.Length == 2 && int.TryParse(keyValue[1], out value))
			{
				pairs[keyValue[0].Trim(' ', '"')] = value;
			}
		}
		for (int i = 0; i < values.Length; i++)
		{
			pairs.TryGetValue(prefix != null ? prefix + i : _megaBoostKeys[i], out values[i]);
		}
		return true;
	}
}
