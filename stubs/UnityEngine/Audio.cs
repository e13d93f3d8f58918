// Stand-in for Unity's AudioSource and AudioClip (UnityEngine): playback state only, no sound output.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public float volume { get; set; } = 1f;
		bool _paused;

		public void Play() { isPlaying = clip != null; _paused = false; }
		/// <summary>
		/// Does nothing here, while Unity plays the clip scaled by volumeScale.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
		public void Pause() { _paused = isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying |= _paused; _paused = false; }
		public void Stop() { isPlaying = _paused = false; }
	}
}
