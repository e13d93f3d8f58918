// Stand-in for the Android Native Audio plug-in: keeps the pool's loaded sounds and plays for the current scene.
using System.Collections.Generic;
using StandIns;

public static class AndroidNativeAudio
{
	/// <summary>Sound file paths; a sound's id is its index + 1.</summary>
	public static List<string> loaded => ServiceRunner.state<List<string>>("audio.loaded");

	/// <summary>The ids played, in order.</summary>
	public static List<int> plays => ServiceRunner.state<List<int>>("audio.plays");

	public static void makePool(int maxStreams)
	{
		loaded.Clear();
		plays.Clear();
	}

	public static int load(string audioFile)
	{
		loaded.Add(audioFile);
		return loaded.Count;
	}

	public static void play(int fileId, float leftVolume, float rightVolume, int priority, int loop, float rate) => plays.Add(fileId);

	public static void releasePool()
	{
	}
}
