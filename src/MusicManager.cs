using UnityEngine;

/// <summary>
/// Background music: the menu and run loops and the start and death jingles, silent while the player has
/// muted music.
/// </summary>
public class MusicManager : Singleton<MusicManager>
{
	public AudioSource menuLoop;
	public AudioSource mainLoop;
	public AudioSource startSound;
	public AudioSource deathSound;

	private AudioSource _currentLoop;
	private bool _mutedMusic;

	void Start()
	{
		_mutedMusic = ProfileManager.getData(ProfileData.musicMuted) == 1;
		playMenuLoop();
	}

	public void playMenuLoop()
	{
		if(_currentLoop == menuLoop)
			return;
		// The run loop is only paused, so resumeGameMusic continues it.
		mainLoop.Pause();
		playLoop(menuLoop);
	}

	public void playMainLoop()
	{
		menuLoop.Stop();
		mainLoop.Stop();
		playLoop(mainLoop);
	}

	public void resumeGameMusic()
	{
		menuLoop.Stop();
		_currentLoop = mainLoop;
		if(!_mutedMusic)
			mainLoop.UnPause();
	}

	public void playStartSound()
	{
		stopLoops();
		playJingle(startSound);
	}

	public void playDeathSound()
	{
		stopLoops();
		playJingle(deathSound);
	}

	public void muteUnmuteMusic()
	{
		_mutedMusic = !_mutedMusic;
		if(_mutedMusic)
		{
			menuLoop.Stop();
			mainLoop.Stop();
			startSound.Stop();
			deathSound.Stop();
		}
		else if(_currentLoop != null)
		{
			_currentLoop.Play();
		}
	}

	private void playLoop(AudioSource loop)
	{
		startSound.Stop();
		deathSound.Stop();
		_currentLoop = loop;
		if(!_mutedMusic)
			loop.Play();
	}

	private void playJingle(AudioSource jingle)
	{
		if(!_mutedMusic)
			jingle.Play();
	}

	private void stopLoops()
	{
		_currentLoop = null;
		menuLoop.Stop();
		mainLoop.Stop();
	}
}
