/*
 * Builds the game's scene from the tables below. Build creates inactive roots, fills the managers,
 * then the GUI, then the partial builders, and activates the roots last. Menu makes each menu or
 * part object, wires the widget buttons listed for its class to their handlers and fields, and
 * lets Builder fill what stays empty and add buttons for the remaining handlers. BuildGui hands
 * the menus and parts to the controller and rearranges widgets the scripts expect in particular
 * places.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The game's scene, built in code: one object per manager, the character, the areas, the prefabs
	/// the scripts load, and the GUI menus and parts. Everything is built under inactive roots and
	/// then switched on, so Awake runs once the fields are filled, as when Unity loads a scene.
	/// </summary>
	public partial class Scene
	{
		/// <summary>
		/// Every root made by Root, in creation order; Device searches them in this order.
		/// </summary>
		public readonly List<GameObject> Roots = new List<GameObject>();
		public GameObject Gui;
		/// <summary>
		/// The Popup part, set in BuildGui; Device prints its centered label while it is active.
		/// </summary>
		public GuiPartPopup Popup;

		/// <summary>
		/// Each entry gives the menu type, whose name also names the object, the component class,
		/// and the back button, green background and info bar flags copied onto the menu.
		/// </summary>
		private static readonly (GuiController.MenuType type, Type cls, bool back, bool green, bool info)[] Menus =
		{
			(GuiController.MenuType.MainMenu, typeof(GuiMainMenu), false, false, true),
			(GuiController.MenuType.Hud, typeof(GuiHud), false, false, false),
			(GuiController.MenuType.Pause, typeof(GuiPause), false, false, false),
			(GuiController.MenuType.Revive, typeof(GuiRevive), true, false, true),
			(GuiController.MenuType.Missions, typeof(GuiMissions), true, true, true),
			(GuiController.MenuType.ScoreScreen, typeof(GuiScoreScreen), false, true, true),
			(GuiController.MenuType.Stats, typeof(GuiMenuStats), true, true, false),
			(GuiController.MenuType.Options, typeof(GuiOptions), true, true, false),
			(GuiController.MenuType.Credits, typeof(GuiCredits), true, true, false),
			(GuiController.MenuType.Shop, typeof(GuiShop), true, true, true),
			(GuiController.MenuType.ShopItems, typeof(GuiShopItem), true, true, true),
			(GuiController.MenuType.NoGoldenHearts, typeof(GuiMoreHeartsPopup), true, true, true),
		};

		/// <summary>
		/// BackButton and BlockInputBackground both use the base part class; each object is named
		/// after its part type.
		/// </summary>
		private static readonly (GuiController.MenuPartType type, Type cls)[] Parts =
		{
			(GuiController.MenuPartType.BackButton, typeof(GuiMenuPartBase)),
			(GuiController.MenuPartType.InfoBar, typeof(GuiPartInfoBar)),
			(GuiController.MenuPartType.GreenBackground, typeof(GuiPartGreenScreen)),
			(GuiController.MenuPartType.MissionPopup, typeof(GuiPartMissionPopup)),
			(GuiController.MenuPartType.Fps, typeof(GuiPartFps)),
			(GuiController.MenuPartType.BlackBackground, typeof(GuiPartBlackScreen)),
			(GuiController.MenuPartType.Popup, typeof(GuiPartPopup)),
			(GuiController.MenuPartType.BlockInputBackground, typeof(GuiMenuPartBase)),
		};

		/// <summary>Buttons that are widget fields of their menu: (field, handler).</summary>
		private static readonly Dictionary<Type, string[][]> FieldButtons = new Dictionary<Type, string[][]>
		{
			{ typeof(GuiPartPopup), new[] { new[] { "YesButton", "onClickYes" }, new[] { "TextYesButton", "onClickYes" }, new[] { "NoButton", "onClickNo" }, new[] { "TextNoButton", "onClickNo" }, new[] { "ContinueButton", "onClickContinue" } } },
			{ typeof(GuiHud), new[] { new[] { "pauseButton", "onClickPause" }, new[] { "buttonHeart", "onClickHeart" }, new[] { "buttonCheetah1", "onClickSimpleCheeta" }, new[] { "buttonCheetah2", "onClickDoubleCheeta" } } },
			{ typeof(GuiPartInfoBar), new[] { new[] { "_bananaButton", "onClickMoreBananas" }, new[] { "_heartButton", "onClickMoreHearts" } } },
			{ typeof(GuiOptions), new[] { new[] { "_toggleMusic", "onClickMusic" }, new[] { "_toggleSound", "onClickSound" }, new[] { "_toggleCloud", "onClickCloud" }, new[] { "_toggleTutorial", "onClickTutorial" } } },
			{ typeof(GuiRewardPopup), new[] { new[] { "equipNowButton", "equipAndClose" } } },
			{ typeof(GuiMissions), new[] { new[] { "skipButton1", "onPressSkipButton1" }, new[] { "skipButton2", "onPressSkipButton2" }, new[] { "skipButton3", "onPressSkipButton3" }, new[] { "continueButton", "continueToScore" } } },
		};

		/// <summary>Widgets that sit inside another widget of their menu: (menu, child, parent).</summary>
		private static readonly (string menu, string child, string parent)[] Nested =
		{
			("Hud", "heartNumber", "buttonHeart"), ("Hud", "cheetah1Number", "buttonCheetah1"), ("Hud", "cheetah2Number", "buttonCheetah2"),
			("Pause", "missionCumulativeText1", "missionCumulative1"), ("Pause", "missionCumulativeText2", "missionCumulative2"), ("Pause", "missionCumulativeText3", "missionCumulative3"),
			("Pause", "currentAmountTabText1", "currentAmountTab1"), ("Pause", "currentAmountTabText2", "currentAmountTab2"), ("Pause", "currentAmountTabText3", "currentAmountTab3"),
			("Popup", "TextYesLabel", "TextYesButton"), ("Popup", "TextNoLabel", "TextNoButton"), ("ScoreScreen", "onClickPromo", "promotion"),
			("NoGoldenHearts", "onClickFreeHearts", "freeHearts"),
		};

		/// <summary>Length of the pause menu's resume tween: the countdown's three steps of 0.65 s.</summary>
		public const float ResumeCountdown = 1.95f;

		/// <summary>Rows of the stats screen: a best and a total, then lifetime totals.</summary>
		private static readonly (string key, ProfileData best, ProfileData total)[] BestTotalRows =
		{
			("statDistance", ProfileData.bestDistance, ProfileData.distanceTotal),
			("statBananas", ProfileData.bananaBest, ProfileData.bananaTotal),
		};

		/// <summary>
		/// Single-value rows, added after the best and total rows.
		/// </summary>
		private static readonly (string key, ProfileData value)[] StatRows =
		{
			("statTimesPlayed", ProfileData.timesPlayed),
			("statObjectives", ProfileData.completedObjectivesCount),
			("statHatsBought", ProfileData.hatsBought),
			("statCapesBought", ProfileData.capesBought),
			("statReviveUsed", ProfileData.reviveUsedTotal),
			("statPowerDashUsed", ProfileData.powerDashUsedTotal),
		};

		public static Scene Build(string dataDir)
		{
			// Reset first so a new build starts from empty engine state; the data folder is
			// created before it becomes the persistent path.
			Engine.Reset();
			Directory.CreateDirectory(dataDir);
			Application.SetPersistentDataPath(dataDir);
			Scene scene = new Scene();
			GameObject managers = scene.Root("Managers");
			GameObject world = scene.Root("World");
			scene.Gui = scene.Root("Gui");
			// Managers come first because BuildGui reads them through Get; the partial builders
			// come after BuildGui because they look up its objects, such as the Missions menu.
			scene.BuildManagers(managers.transform, world.transform);
			scene.BuildGui(scene.Gui.transform);
			scene.BuildShopGui(scene.Gui.transform);
			scene.BuildTutorialGui(scene.Gui.transform);
			scene.BuildMissionsGui(scene.Gui.transform);
			scene.BuildServicesGui(scene.Gui.transform);
			foreach (GameObject root in scene.Roots)
				root.SetActive(true);
			return scene;
		}

		/// <summary>The shop screen's parts (host/SceneShop.cs).</summary>
		partial void BuildShopGui(Transform gui);

		/// <summary>The tutorial's prompts (host/SceneTutorial.cs).</summary>
		partial void BuildTutorialGui(Transform gui);

		/// <summary>The missions screen's slots and the reward and mission popups (host/SceneMissions.cs).</summary>
		partial void BuildMissionsGui(Transform gui);

		/// <summary>The friend markers and the score screen's promos (host/SceneServices.cs).</summary>
		partial void BuildServicesGui(Transform gui);

		/// <summary>
		/// Inactive so nothing under it wakes until Build switches it on.
		/// </summary>
		private GameObject Root(string name)
		{
			GameObject root = new GameObject(name);
			root.SetActive(false);
			Roots.Add(root);
			return root;
		}

		private static GameObject Menu(string name, Type cls, Transform parent)
		{
			GameObject go = Builder.Obj(name, parent, cls);
			// Inactive on its own as well, so the menu stays off when Build activates the roots.
			go.SetActive(false);
			MonoBehaviour menu = (MonoBehaviour)go.GetComponent(cls);
			string[][] fieldButtons;
			List<string> wired = new List<string>();
			if (FieldButtons.TryGetValue(cls, out fieldButtons))
			{
				foreach (string[] fb in fieldButtons)
				{
					// Recorded so Builder.Buttons does not add a second button for this handler.
					wired.Add(fb[1]);
					GameObject target = Builder.Obj(fb[0], go.transform);
					Builder.Wire(target.AddComponent<UIButton>(), menu, fb[1]);
					Component field = null;
					System.Reflection.FieldInfo f = cls.GetField(fb[0], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
					if (f.FieldType == typeof(GameObject))
						f.SetValue(menu, target);
					else
					{
						// A GameObject field gets the object itself; a component field gets the
						// existing component of its type, such as the UIButton, or a new one.
						field = target.GetComponent(f.FieldType) ?? target.AddComponent(f.FieldType);
						f.SetValue(menu, field);
					}
				}
			}
			// Runs after the listed widgets are set, so Fill leaves them and fills only empty
			// fields.
			Builder.Fill(menu);
			Builder.Buttons(menu, wired);
			return go;
		}

		private void BuildGui(Transform gui)
		{
			GuiController controller = Builder.Add<GuiController>("GuiController", gui);
			List<GuiMenuBase> menus = new List<GuiMenuBase>();
			foreach (var m in Menus)
			{
				// The object name is the enum name, which the gui.Find paths below and Nested
				// depend on, e.g. "Hud" and "Pause".
				GuiMenuBase menu = (GuiMenuBase)Menu(m.type.ToString(), m.cls, gui).GetComponent(m.cls);
				menu.menuType = m.type;
				menu.hasBackButton = m.back;
				menu.hasGreenBackground = m.green;
				menu.hasInfobar = m.info;
				menus.Add(menu);
			}
			List<GuiMenuPartBase> parts = new List<GuiMenuPartBase>();
			foreach (var p in Parts)
			{
				GuiMenuPartBase part = (GuiMenuPartBase)Menu(p.type.ToString(), p.cls, gui).GetComponent(p.cls);
				part.menuPartType = p.type;
				parts.Add(part);
			}
			controller.menus = menus.ToArray();
			controller.menuParts = parts.ToArray();
			// After the menus and parts arrays are set, which Fill skips because they are not
			// empty.
			Builder.Fill(controller);
			Popup = gui.Find("Popup").GetComponent<GuiPartPopup>();
			foreach (var n in Nested)
				gui.Find(n.menu + "/" + n.child).SetParent(gui.Find(n.menu + "/" + n.parent));

			GuiPause pause = gui.Find("Pause").GetComponent<GuiPause>();
			foreach (GameObject tab in new[] { pause.currentAmountTab1, pause.currentAmountTab2, pause.currentAmountTab3 })
				tab.AddComponent<AnimatedAlpha>();
			TweenAlpha countdown = Builder.Add<TweenAlpha>("ResumeCountdown", pause.transform);
			countdown.tweenType = UITweener.MenuTweenType.EndSpecial;
			countdown.duration = ResumeCountdown;
			// Builder's table gives tweenObjects zero entries, so the countdown becomes its only
			// tween.
			pause.tweenObjects = new[] { countdown.gameObject };

			GuiMissions missions = gui.Find("Missions").GetComponent<GuiMissions>();
			// Both popups become their own objects under Gui, replacing the blank children Fill
			// made, which BuildMissionsGui later destroys.
			missions.skipPopup = Menu("SkipPopup", typeof(GuiSkipPopup), gui).GetComponent<GuiSkipPopup>();
			Get<RewardManager>().rewardPopup = Menu("RewardPopup", typeof(GuiRewardPopup), gui).GetComponent<GuiRewardPopup>();

			GameObject promotion = gui.Find("ScoreScreen").GetComponent<GuiScoreScreen>().promotion;
			foreach (GameObject promo in Get<BKAdManager>().promos)
				promo.transform.SetParent(promotion.transform);

			gui.Find("Hud").GetComponent<GuiHud>().bananaCounter.text = "0";

			GuiMenuStats stats = gui.Find("Stats").GetComponent<GuiMenuStats>();
			foreach (var row in BestTotalRows)
			{
				// Each row is set up before Fill so only its widgets are left to fill.
				GuiStatBestTotal stat = Builder.Add<GuiStatBestTotal>(row.key, stats.statsParent.transform);
				stat.titleString = row.key;
				stat.bestString = "statBest";
				stat.totalString = "statTotal";
				stat.bestValue = row.best;
				stat.totalValue = row.total;
				Builder.Fill(stat);
			}
			foreach (var row in StatRows)
			{
				GuiStat stat = Builder.Add<GuiStat>(row.key, stats.statsParent.transform);
				stat.title = row.key;
				stat.value = row.value;
				Builder.Fill(stat);
			}
		}
	}
}
