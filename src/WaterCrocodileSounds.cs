/*
 * Two public methods play the two crocodile bite sounds through FastSoundsManager. Each first
 * looks up the crocodile component from the underwater area and caches it in _crocodile while it
 * is unset.
 */
using UnityEngine;

public class WaterCrocodileSounds : MonoBehaviour
{
    private WaterCrocodile _crocodile;

    public void playBitesFX()
    {
        //find the reference in the first time
        if (_crocodile == null)
        {
            // Runs only while the cached reference is null; later calls reuse the component.
            GameObject crocodile = ((UnderWater)Singleton<GameLogic>.Instance.getArea(eArea.UNDERWATER)).crocodile;
            _crocodile = crocodile.GetComponent<WaterCrocodile>();
        }
        
        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.CrocodileBite);
    }

    public void playBiteFX()
    {
        //find the reference in the first time
        if (_crocodile == null)
        {
            GameObject crocodile = ((UnderWater)Singleton<GameLogic>.Instance.getArea(eArea.UNDERWATER)).crocodile;
            _crocodile = crocodile.GetComponent<WaterCrocodile>();
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.CrocodileBite2);
    }
}
