using UnityEngine;

namespace Host
{
	/// <summary>
	/// The missions screen as its prefab holds it: each slot's widgets inside the slot's bar, the
	/// cumulative tabs that fade in and out, the slot animators whose "start" clip ticks the mission
	/// off and brings in the next (SetNewMissionInfo), the reward bar's fill, the banana thrower's
	/// pool, the multiplier preview's labels; and the "mission complete" popup's show time.
	/// </summary>
	public partial class Scene
	{
		/// <summary>Seconds the "mission complete" popup stays up before it hides itself.</summary>
		public const float MissionPopupTime = 2f;

		private static readonly string[] SlotWidgets = { "missionBG", "missionCumulative", "missionSprite", "missionText", "missionPrize", "missionBanana", "missionHeart", "missionCheck", "skipButton", "currentAmountTab" };

		partial void BuildMissionsGui(Transform gui)
		{
			Transform screen = gui.Find("Missions");
			GuiMissions missions = screen.GetComponent<GuiMissions>();
			Object.Destroy(screen.Find("skipPopup").gameObject);
			missions.skipPopup.bananasNeededToSkip = MissionManager.BANANAS_TO_SKIP_MISSION;
			Object.Destroy(Get<RewardManager>().transform.Find("rewardPopup").gameObject);
			for (int k = 1; k <= 3; k++)
			{
				Transform bar = screen.Find("missionBar" + k);
				foreach (string w in SlotWidgets)
					screen.Find(w + k).SetParent(bar);
				screen.Find("missionCumulativeText" + k).SetParent(bar.Find("missionCumulative" + k));
				screen.Find("currentAmountTabText" + k).SetParent(bar.Find("currentAmountTab" + k));
				bar.Find("currentAmountTab" + k).gameObject.AddComponent<AnimatedAlpha>();
				Animator slot = missions.arrayAnimator[k - 1];
				slot.gameObject.AddComponent<SetNewMissionInfo>()._index = k - 1;
				slot.AddAnimationEvent("start", "setNewMissionInfo");
				slot.AddAnimationEvent("start", "animationStopped");
			}
			foreach (FlyingGameObject banana in missions.BananaThrower.particlePool)
			{
				banana.gameObject.AddComponent<ParticleSystem>();
				banana.gameObject.AddComponent<UI2DSprite>();
				banana.gameObject.SetActive(false);
			}
			Builder.Add<UI2DSprite>("fill", missions.rewardFill.transform);
			MultiplierLabels(missions.rewards[(int)GuiMissions.RewardObjects.MultiplierReward]);
			MultiplierLabels(Get<RewardManager>().rewardPopup.rewards[(int)GuiRewardPopup.RewardObjects.MultiplierReward]);

			GuiPartMissionPopup popup = gui.Find("MissionPopup").GetComponent<GuiPartMissionPopup>();
			TweenAlpha show = Builder.Add<TweenAlpha>("Show", popup.transform);
			show.duration = MissionPopupTime;
			popup.tweenObjects = new[] { show.gameObject };
		}

		private static void MultiplierLabels(GameObject multiplier)
		{
			multiplier.transform.Find("label").name = "MultiplierText";
			Builder.Add<UILabel>("Text", multiplier.transform);
		}
	}
}
