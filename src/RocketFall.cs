/*
 * A falling-rocket visual that drifts horizontally with the main character each frame while
 * _falling is set. Callers choose the area model with selectRocket and start the animation with
 * startRocketFall. playCrashSound ends the drift and plays the crash sound.
 */
using UnityEngine;

public class RocketFall : MonoBehaviour {

    public Animator _animator;
  

    public GameObject jungleRocket;
    public GameObject beachRocket;

    Vector2 _position;

    bool _falling;
    void OnEnable()
    {
        // Each enable snapshots the placed position and restarts the drift from there.
        _position = transform.position;
        _falling = true;
    }
    void Update()
    {
        if (_falling)
        {
            _position.x += Singleton<GameLogic>.Instance.mainChar.horizontalVelocity * Globals.customDt;
            transform.position = _position;
        }
    }

    public void startRocketFall()
    {
        _animator.SetTrigger(GameLogic.ActionHash);
    }

    public void selectRocket(eArea area)
    {
        // Areas other than beach and jungle leave both models unchanged.
        switch (area)
        {
            case eArea.BEACH:
                beachRocket.SetActive(true);
                jungleRocket.SetActive(false);
                break;
            case eArea.JUNGLE:
                jungleRocket.SetActive(true);
                beachRocket.SetActive(false);
                break;
        }
    }

    public void playCrashSound()
    {
        // After this the object stays at its last x.
        _falling = false;
        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.RocketCrash);
    }
}
