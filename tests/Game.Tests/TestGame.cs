using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// A started game, built with the host's own scene code in a fresh data folder and driven with the
	/// host's commands. The game keeps some state in statics that a new process would start without;
	/// they are cleared before each build.
	/// </summary>
	public class TestGame
	{
		public readonly string DataDir;
		public Scene Scene;
		public Device Device;

		public TestGame(string dataDir = null)
		{
			DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Start();
		}

		/// <summary>Builds the scene anew on the same data folder, as the next start of the program.</summary>
		public void Start()
		{
			ClearStatics();
			Scene = Scene.Build(DataDir);
			Device = new Device(Scene);
			Device.Run("wait 0");
		}

		public string Run(params string[] commands)
		{
			foreach (string c in commands)
				Assert.True(Device.Run(c), "command failed: " + c);
			return Device.PrintScreen();
		}

		public string Screen
		{
			get { return Device.PrintScreen(); }
		}

		public GuiController.MenuType Menu
		{
			get { return GuiController.Instance.getCurrentMenuType(); }
		}

		/// <summary>
		/// A first start past the notification question, with the tutorial off and the given profile values
		/// (a tutorialEnabled of 0 leaves it on, as a first start has it).
		/// </summary>
		public static TestGame Started(params (ProfileData item, int count)[] items)
		{
			TestGame game = new TestGame();
			game.Run("wait 2", "click NoButton");
			ProfileManager.setData(ProfileData.tutorialEnabled, 1);
			foreach (var i in items)
				ProfileManager.setData(i.item, i.count);
			return game;
		}

		public static void WaitFor(TestGame game, Func<bool> done, float seconds)
		{
			for (float t = 0; !done() && t < seconds; t += 0.1f)
				game.Device.Wait(0.1f);
			Assert.True(done());
		}

		public static bool Shown(TestGame game, string path)
		{
			return game.Device.Find(path) != null;
		}

		public static string Popup(string key)
		{
			return "popup: " + Localization.Get(key) + "\n";
		}

		/// <summary>
		/// What a new process starts without: the missions, achievements and stat listeners, the handlers left on
		/// static events (game and plug-ins), and the run's switches; and a fixed seed for the shuffles.
		/// </summary>
		private static void ClearStatics()
		{
			MissionManager._missionList.Clear();
			MissionManager._cumulativeMissions.Clear();
			MissionManager._currentMissions = new Mission[3];
			ProfileManager.resetEvents();
			typeof(BKAchievementManager).GetField("_achievements", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (string name in new[] { "_values", "_events" })
				((IDictionary)typeof(GameStats).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
			foreach (Assembly a in new[] { typeof(GameLogic).Assembly, typeof(Engine).Assembly })
			{
				foreach (Type t in a.GetTypes())
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters)
							f.SetValue(null, null);
					}
				}
			}
			GameStats.updateStats = true;
			GuiMissions.animating = false;
			// The chunk shuffles draw from a generator seeded by the clock: a test's run is laid out
			// the same way each time.
			typeof(ThreadSafeRandom).GetField("Local", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new System.Random(1));
		}
	}
}
