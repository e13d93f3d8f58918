// Stand-in for Unity's Application, SystemInfo, Screen, SleepTimeout and QualitySettings (UnityEngine): device facts the host sets and reads.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { English }

	public static class Application
	{
		public static string persistentDataPath { get; private set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
		public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;
		public static bool quitRequested { get; private set; }
		public static readonly List<string> openedURLs = new List<string>();

		public static void SetPersistentDataPath(string path)
		{
			persistentDataPath = path;
			PlayerPrefs.Drop();
		}

		/// <summary>
		/// Only raises quitRequested; Unity closes the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { openedURLs.Add(url); }

		internal static void Reset()
		{
			quitRequested = false;
			openedURLs.Clear();
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The same fixed id in every run, unlike Unity's per-device value.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
	}

	public static class Screen
	{
		public static int width { get; } = 480;
		public static int height { get; } = 320;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}
}
