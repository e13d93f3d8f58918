// Stand-in for NGUI's UITweener (with the game's tweenType, isFinished and MenuTweenType): plays 0..1 on unscaled time after a delay.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum MenuTweenType
	{
		Begin,
		End,
		EndSpecial,
		OpenMenu,
		CloseMenu,
	}

	public MenuTweenType tweenType;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float mFactor = 0f;
	private float mDirection = 1f;
	private float mWait;
	private bool mStarted = false;

	void Update()
	{
		float dt = Time.unscaledDeltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mWait = delay;
		}
		if (mWait > 0f)
		{
			mWait -= dt;
			if (mWait > 0f) return;
			dt = -mWait;
		}
		// Progress here is linear and plays once; NGUI's UITweener also shapes the factor by its
		// animation curve and can loop or ping-pong.
		mFactor = Mathf.Clamp(mFactor + (duration > 0f ? dt / duration : 1f) * mDirection, 0f, 1f);
		bool done = isFinished();
		OnUpdate(mFactor, done);
		if (done)
		{
			EventDelegate.Execute(onFinished);
			if (isFinished()) enabled = false;
		}
	}

	public bool isFinished()
	{
		return !enabled || (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f);
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
