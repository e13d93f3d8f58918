/*
 * Plays short sound effects through the AndroidNativeAudio plugin, addressed by enum value. Start
 * builds the enum-to-file table, creates the native pool and loads each clip, storing the returned
 * ids in _soundIds; OnDisable releases the pool. playFastSound looks up the id and plays it unless
 * sound is muted, the value is None or the same sound was just played. Start must have run before
 * any playback, because _soundIds is created there.
 */
using UnityEngine;
using System.Collections.Generic;


public class FastSoundsManager : Singleton<FastSoundsManager> {
	
	/// <summary>
	/// Every value except None needs an entry in the table in Start, since playFastSound indexes
	/// _soundIds directly and a missing key throws KeyNotFoundException.
	/// </summary>
	public enum FastSounds {
		None,
        Balloon1,
        Balloon2,
		Stroke,
		ObjectFallLava,
		CoconutCrash,
		SnakeHitVine,
		SolidHit,
		Jump,
		Roll,
		SwipeDown,
		EatBanana,
		HitButton,
		PauseThreeTwo,
		PauseOne,
		PickPig,
		BreakRock,
		BreakWood,
		FlowerBounce,
		HitSpiderweb,
		GiraffeBounce,
		PalmTreeBounce,
		RocketCrash,
		HitSandCastle,
		WaterSwipeDown,
		PickBanana,
		ToucanFlap,
		PickToucan,
		ObjectFallWater,
		FrogBounce,
		SwingVine,
		CrocodileBite,
		CrocodileRoar,
		PigHit1,
		PigHit2,
		PigHitLava,
		BananaWaveDeath,
		LuckyCharmHit,
		RedFishScream,
		UnderwaterPiranhaHit,
		ToucanHit,
		OpenChest,
		JellyFishHit,
		SquidHit,
		ExitCave,
		HitLeaves,
		CrocodileBite2,
	}

	private Dictionary<FastSounds, int> _soundIds;
	/// <summary>
	/// Together these throttle repeats: they hold the last sound actually played and when it
	/// played, starting as None at time zero.
	/// </summary>
	private FastSounds _lastSound;
	private float _lastSoundTime;

	void Start()
	{
		
		Dictionary<FastSounds, string> sounds = new Dictionary<FastSounds, string>
		{
            { FastSounds.Balloon1, "Balloon_01" },
            { FastSounds.Balloon2, "Balloon_02" },
			{ FastSounds.Stroke, "brazeada burbujas 1 USAR" },
			{ FastSounds.ObjectFallLava, "Caverna - B - objeto cayendo a la lava 2" },
			{ FastSounds.CoconutCrash, "coconut_crash_02" },
			{ FastSounds.SnakeHitVine, "flower02_snake" },  
			{ FastSounds.SolidHit, "golpe 3 PROBAR" },
			{ FastSounds.Jump, "Gorila -  salto +6db ACTUALIZAR" },
			{ FastSounds.Roll, "Gorila -  vuelta carnero 1 PROBAR" },
			{ FastSounds.SwipeDown, "Gorila - swipe down 1.1 PROBAR" },
			{ FastSounds.EatBanana, "GUI - 2.- gorila comiendo banas v1" },
			{ FastSounds.HitButton, "GUI - 4.- boton - 2 v1" },
			{ FastSounds.PauseThreeTwo, "GUI - 6.- numero tres y dos v1" },
			{ FastSounds.PauseOne, "GUI - 6.- numero uno - v1" },
			{ FastSounds.PickPig, "Jabali - B - gorila atrapa" },
			{ FastSounds.BreakRock, "Jungla - F - destruccion piedra" },
			{ FastSounds.BreakWood, "Jungla - G - destruccion madera v1.1 APROBADO" },
			{ FastSounds.FlowerBounce, "Jungla - J - rebotar flor" },
			{ FastSounds.HitSpiderweb, "Jungla - M - telarana 2" },
			{ FastSounds.GiraffeBounce, "Powerup - B - Rebotar Jirafa 2 PROBAR" },
			{ FastSounds.PalmTreeBounce, "rebote palmera 4 PROBAR" },
			{ FastSounds.RocketCrash, "rocket02_crash" },
			{ FastSounds.HitSandCastle, "sand castle_03" },
			{ FastSounds.WaterSwipeDown, "Swipe Down 1 USAR" }, 
			{ FastSounds.PickBanana, "tomar - varios 1 PROBAR comer una banana" },
			{ FastSounds.ToucanFlap, "tucan - ala B2 APROBADO" },
			{ FastSounds.PickToucan, "Tucan - B - gorila lo atrapa" },
			{ FastSounds.ObjectFallWater, "cocodrilo solo agua 1.1" },
			{ FastSounds.FrogBounce, "frog_bounce" },             
			{ FastSounds.SwingVine, "balancearse liana 1 APROBADO" },
			{ FastSounds.CrocodileBite, "cocodrilo mordida bajo agua 1 USAR" },
			{ FastSounds.CrocodileRoar, "cocodrilo roar 1 PROBAR" }, 
			{ FastSounds.PigHit1, "jabali - D - choca B1" },
			{ FastSounds.PigHit2, "jabali - D - choca obsataculo 2.1 APROBADO - REEMPLAZAR CON ESTE" },
			{ FastSounds.PigHitLava, "Jabali - E - cae a la lava" },
			{ FastSounds.BananaWaveDeath, "Jungla - C - ola bananas cuando muere v1" },
			{ FastSounds.LuckyCharmHit, "Lucky Charm - Atravesar Roca y no perder" },
			{ FastSounds.RedFishScream, "Pez Rojo - Alarma 9 PROBAR" },
			{ FastSounds.UnderwaterPiranhaHit, "Pirana mordiendote el pie (golpe) USAR" },
			{ FastSounds.ToucanHit, "Tucan - C - choca obstaculo" },
			{ FastSounds.OpenChest, "Baul Cracking 4"},
			{ FastSounds.JellyFishHit, "Meduza se pega a la cabeza del gorila USAR"},
			{ FastSounds.SquidHit, "OCTOPUS Through Ink 1.1"},
			{ FastSounds.ExitCave, "Caverna - E - traspasar roca acceder a la jungla"},
			{ FastSounds.HitLeaves, "Caverna - N - traspasar hojas para aceeder treetop"},
			{ FastSounds.CrocodileBite2, "mandibula mascada 1 PROBAR"},
		};



		
		
		_soundIds = new Dictionary<FastSounds, int>();
		
		// The pool is created before any load call so the clips have somewhere to go.
		AndroidNativeAudio.makePool(8); 
		
		foreach(var sound in sounds)
		{
			// Each clip is loaded from the FastSounds folder with a .wav extension added to its
			// table name, so the table holds bare file names.
			_soundIds.Add(sound.Key, AndroidNativeAudio.load("FastSounds/" + sound.Value + ".wav"));  
		}
	}
	
	public void playFastSound(FastSounds fastSound)
	{
		if(SoundManager.Instance.isSoundMuted())
			return;
		
		if(fastSound == FastSounds.None)
		{
			Debug.LogWarning("trying to play None sound");
			return;
		}
		
		// realtimeSinceStartup ignores Time.timeScale, so throttling still works while the game is
		// paused or slowed.
		float time = Time.realtimeSinceStartup;
		
		// A different sound always plays; the same sound repeats only after 0.08 seconds. Example:
		// the same sound at 1.00 and 1.05 plays once, and again at 1.10.
		if((_lastSound != fastSound) || (time - _lastSoundTime  >= 0.08f))  
		{
			AndroidNativeAudio.play (_soundIds[fastSound], 1f, -1f, 1, 0, 1f);
			_lastSoundTime = time;
			_lastSound = fastSound;
		}
	}
	
	/// <summary>
	/// Releasing here frees the native sounds; playing after this would use ids from a released
	/// pool.
	/// </summary>
	void OnDisable()
	{
		AndroidNativeAudio.releasePool();
	}
}
