/*
 * Shows an area's children only while it is current, starting hidden from Awake. On activation it
 * publishes its type and floor height to GameLogic, and counts an access stat only while a game
 * runs. The beach counts a visit too.
 */
using UnityEngine;

/// <summary>
/// One of the game's areas (GameLogic.areas). Its child objects show only while it is the current
/// area; yOffset is its floor height and cameraOffset the camera's height.
/// </summary>
public class Area : MonoBehaviour
{
	public eArea type;
	public float yOffset;
	public float cameraOffset;
	public GameObject restScene;
	public GameObject switchRestScene;
	public BKId animal;
	public int animalCategory = BKSceneCategory.TERCIARY;
	public float animalAppearDistance;
	public float animalHeight;
	[HideInInspector]
	public int areaTerciaryLevel;

	void Awake()
	{
		setAreaActive(false);
	}

	public virtual void setAreaActive(bool active)
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(active);
		if (!active)
			return;

		GameLogic logic = Singleton<GameLogic>.Instance;
		logic.currentAreaType = type;
		logic.currentYoffset = yOffset;
		// Outside a running game, activation changes the scene without counting.
		if (logic.isGameRunning())
		{
			GameStats.addValue(getAccessStat(), 1);
			if (type == eArea.BEACH)
				GameStats.addValue(Stats.VISIT_BEACH_TIMES, 1);
		}
	}

	private Stats getAccessStat()
	{
		switch (type)
		{
			case eArea.CAVE: return Stats.ACCESS_CAVE;
			case eArea.UNDERWATER: return Stats.ACCESS_UNDERWATER;
			case eArea.TREE_TOP: return Stats.ACCESS_TREETOP;
			case eArea.BEACH: return Stats.ACCESS_BEACH;
		}
		// The jungle, and any type not listed, counts as a jungle access.
		return Stats.ACCESS_JUNGLE;
	}

	public GameObject getRestScene(bool isSwitchingArea)
	{
		return isSwitchingArea ? switchRestScene : restScene;
	}

	public float getAnimalHeight()
	{
		return animalHeight;
	}

	public void onAreaSwitch()
	{
		Singleton<SoundManager>.Instance.ToggleJungleBackgroundLoop(type == eArea.JUNGLE);
		Singleton<SoundManager>.Instance.ToggleTreetopBackgroundLoop(type == eArea.TREE_TOP);
	}
}
