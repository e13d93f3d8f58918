/*
 * Completes the current mission at _index, swaps in its replacement, shows a pending reward when
 * reward progress is zero, and saves the profile.
 */
using UnityEngine;

public class SetNewMissionInfo : MonoBehaviour
{
	public void setNewMissionInfo()
	{
		Mission[] currentMissions = MissionManager.getCurrentMissions(false);
		if (this._index != -1 && currentMissions[this._index] != null)
		{
			Mission mission = currentMissions[this._index];
			mission.completeMission();
			mission.statusChanged = true;
			Singleton<GuiController>.Instance.changeMission(this._index);
			if (Singleton<RewardManager>.Instance.getRewardProgress() == 0f)
			{
				Singleton<RewardManager>.Instance.showRewardPopup();
				Singleton<RewardManager>.Instance.setNextReward();
			}
			ProfileManager.saveData(true);
		}
	}

	public void animationStopped()
	{
		// Clears the flag that GuiSkipPopup.onSkip set before starting the animation.
		GuiMissions.animating = false;
	}

	public int _index = -1;
}
