// Stand-in for Unity's Random (UnityEngine): seeded with a fixed seed so runs repeat; Engine.Reset reseeds.
namespace UnityEngine
{
	public static class Random
	{
		internal const int DefaultSeed = 12345;
		static System.Random _rng = new System.Random(DefaultSeed);

		public static void InitState(int seed) { _rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : _rng.Next(min, max); }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static float value { get { return _rng.Next(0, 1 << 24) / (float)((1 << 24) - 1); } }
	}
}
