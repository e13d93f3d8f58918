/*
 * Plays the gorilla banana-eating sound and the assigned chewing clip through the shared sound
 * managers.
 */
using UnityEngine;

public class GorillaEatingSounds : MonoBehaviour 
{
	public AudioClip gorillaChewing;

	public void gorillaEatingSound()
	{
		Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.EatBanana);
	}

	public void gorillaChewingSound()
	{
		Singleton<SoundManager>.Instance.playSound(gorillaChewing, false);
	}
}
