/*
 * Plays one-shot and looping game sounds, with a per-clip throttle. Each clip name gets a
 * SoundObject on first play, with its own AudioSource on a new object under soundContainer. Later
 * plays of that name within COOLDOWN_VALUE seconds are dropped. Objects created with keepAudioClip
 * hold their clip on the source, so pauseUnpauseCurrentSounds and stopCurrentSounds can act on
 * them; others use PlayOneShot and are left alone. Five inspector-assigned looping sources are
 * switched through Toggle methods that remember the last request and respect the mute flag read
 * from the profile at Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : Singleton<SoundManager>
{
  /// <summary>
  /// This is a struct, so a copy taken from _coolDown must be written back for changes to
  /// _lastTimePlayed or _paused to stick.
  /// </summary>
  private struct SoundObject
  {
    public float _lastTimePlayed;
    private GameObject _hoster;
    private AudioSource _audioSource;
    private bool _usingAudioClip;

    public bool _paused;

    /// <summary>
    /// Needs SoundManager's soundContainer. With a clip, the source keeps it and play uses Play;
    /// without one, play uses PlayOneShot with the clip passed each time.
    /// </summary>
    public void init(string objectName, AudioClip audio = null)
    {
      _lastTimePlayed = Time.realtimeSinceStartup;
      _hoster = new GameObject(objectName);
      _hoster.transform.parent = Singleton<SoundManager>.Instance.soundContainer;
      _hoster.transform.position = Vector3.zero;
      _audioSource = (AudioSource)_hoster.AddComponent(typeof(AudioSource));
      _audioSource.volume = 1;
      _paused = false;

      if(audio != null)
      {
        _audioSource.clip = audio;
        _usingAudioClip = true;
      }else
      {
        _usingAudioClip = false;
      }
    }

    public bool isKeepingAudioClip()
    {
      return _usingAudioClip;
    }

    public AudioSource getAudioSource()
    {
      return _audioSource;
    }

    public void play(AudioClip clip)
    {
      if(_usingAudioClip)
      {
        _audioSource.Play();
      }else
      {
        _audioSource.PlayOneShot(clip);
      }
    }
  }

  public const float COOLDOWN_VALUE = 0.08f;
  private Dictionary<string, SoundObject> _coolDown = new Dictionary<string, SoundObject>();

  public AudioSource rollingLogSound;
  public AudioSource bananaWaveMovingSound;
  public AudioSource jungleBackgroundLoop;
  public AudioSource treetopBackgroundLoop;
  public AudioSource feetLoop;

  private bool rollingLogSoundEnabled = false;
  private bool bananaWaveMovingSoundEnabled = false;
  private bool jungleBackgroundLoopEnabled = false;
  private bool treetopBackgroundLoopEnabled = false;
  private bool feetLoopEnabled = false;

  public Transform soundContainer;

  private bool _mutedSound;

  void Start()
  {
    _mutedSound = ProfileManager.getData(ProfileData.soundMuted) == 1 ? true : false;
  }

  public void playSound(AudioClip sound, bool keepAudioClip = false)
  {
    if(sound && !_mutedSound)
    {
      SoundObject newSoundObject;
      string name = sound.ToString();
      // keepAudioClip matters only on the first play of a name; later calls reuse the mode chosen
      // then. The first play is never throttled.
      if(!_coolDown.ContainsKey(name))
      {
        newSoundObject = new SoundObject();
        if(keepAudioClip)
        {
          newSoundObject.init(name, sound);
        }else
        {
          newSoundObject.init(name);
        }
        _coolDown.Add(name, newSoundObject);
      }else
      {
        newSoundObject = _coolDown[name];
        // A sound played at 10.00 s is dropped when called again at 10.05 s, since 0.05 is not
        // above 0.08. A call at 10.10 s plays and restarts the window.
        if(Time.realtimeSinceStartup - newSoundObject._lastTimePlayed > COOLDOWN_VALUE)
        {
          newSoundObject._lastTimePlayed = Time.realtimeSinceStartup;
          _coolDown[name] = newSoundObject;
        }else
        {
          return;
        }
      }
      if(Singleton<GameLogic>.Instance.isPaused()) Time.timeScale = 1;
      newSoundObject.play(sound);
      if(Singleton<GameLogic>.Instance.isPaused()) Time.timeScale = 0;
    }
  }

  public bool isSoundMuted()
  {
    return _mutedSound;
  }

  /// <summary>
  /// Flips the in-memory flag only. Sounds already playing go on, and the loops check the flag only
  /// when starting.
  /// </summary>
  public void muteUnmuteSound()
  {
    _mutedSound = !_mutedSound;
  }

  public void pauseUnpauseCurrentSounds(bool pause)
  {
    // Changes go into a second dictionary because _coolDown cannot be modified while it is
    // enumerated; they are written back afterwards.
    Dictionary<string, SoundObject> objectsToReplace = new Dictionary<string, SoundObject>();

    foreach(KeyValuePair<string, SoundObject> entry in _coolDown)
    {
      SoundObject sObject = entry.Value;
      if(sObject.isKeepingAudioClip())
      {
        // Only sources that were playing are marked paused, so unpausing resumes just those.
        if(pause && sObject.getAudioSource().isPlaying)
        {
          sObject.getAudioSource().Pause();
          sObject._paused = true;
          objectsToReplace.Add(entry.Key, sObject);
        }else if(!pause && sObject._paused)
        {
          sObject.getAudioSource().Play();
          sObject._paused = false;
          objectsToReplace.Add(entry.Key, sObject);
        }
      }
    }

    foreach(KeyValuePair<string, SoundObject> entry in objectsToReplace)
    {
      _coolDown[entry.Key] = entry.Value;
    }

  }

  public void stopCurrentSounds()
  {
    // Stops every kept-clip source, playing or paused, and clears the paused mark so a later
    // unpause does not resume it.
    Dictionary<string, SoundObject> objectsToReplace = new Dictionary<string, SoundObject>();

    foreach(KeyValuePair<string, SoundObject> entry in _coolDown)
    {
      SoundObject sObject = entry.Value;
      if(sObject.isKeepingAudioClip())
      {
        sObject.getAudioSource().Stop();
        sObject._paused = false;
        objectsToReplace.Add(entry.Key, sObject);
      }
    }

    foreach(KeyValuePair<string, SoundObject> entry in objectsToReplace)
    {
      _coolDown[entry.Key] = entry.Value;
    }
  }

  public void ToggleRollingLogSound(bool play)
  {
    // The enabled flag records the request even when mute keeps the source from starting, so
    // repeating the same request does nothing.
    if(rollingLogSoundEnabled == play) return;
    rollingLogSoundEnabled = play;
    OnToggleSound(rollingLogSound, play);
  }

  public void ToggleBananaWaveMovingSound(bool play)
  {
    if(bananaWaveMovingSoundEnabled == play) return;
    bananaWaveMovingSoundEnabled = play;
    OnToggleSound(bananaWaveMovingSound, play);
  }

  public void setVolumeBananaWaveMovingSound(float volume)
  {
    bananaWaveMovingSound.volume = volume;
  }

  public void ToggleJungleBackgroundLoop(bool play)
  {
    // Background loops play only in HQ mode. Otherwise the call is ignored and the flag is left
    // unchanged.
    if(!Constants.useHQ)
      return;
    if(jungleBackgroundLoopEnabled == play) return;
    jungleBackgroundLoopEnabled = play;
    OnToggleSound(jungleBackgroundLoop, play);
  }

  public void ToggleTreetopBackgroundLoop(bool play)
  {
    if(!Constants.useHQ)
      return;
    if(treetopBackgroundLoopEnabled == play) return;
    treetopBackgroundLoopEnabled = play;
    OnToggleSound(treetopBackgroundLoop, play);
  }

  public void ToggleFeetLoop(bool play)
  {
    if(feetLoopEnabled == play) return;
    feetLoopEnabled = play;
    OnToggleSound(feetLoop, play);
  }

  /// <summary>
  /// Mute blocks starting a loop but never stopping one.
  /// </summary>
  private void OnToggleSound(AudioSource audio, bool play)
  {
    if(play && !audio.isPlaying && !_mutedSound)
    {
      audio.Play();
    }else if(!play && audio.isPlaying)
    {
      audio.Stop();
    }
  }
}
