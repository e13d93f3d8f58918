/*
 * Play picks a clip and shows its start frame; each Update then advances a fractional frame count
 * by fps times frame time, and a one-shot clip stops on the last frame shown.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays frame clips on a SpriteRenderer.
/// </summary>
public class SpriteAnimator : MonoBehaviour
{
	[Serializable]
	public class Clip
	{
		public Sprite[] frames;
		public float fps = 12f;
	}

	public SpriteRenderer spriteRenderer;
	public Clip[] clips;

	private Clip _clip;
	private bool _loop;
	private float _frame;

	public void Play(int clip, bool loop, int startFrame)
	{
		_clip = clips[clip];
		_loop = loop;
		_frame = startFrame;
		spriteRenderer.sprite = _clip.frames[startFrame];
	}

	void Update()
	{
		if (_clip == null)
			return;
		_frame += _clip.fps * Time.deltaTime;
		if (_frame >= _clip.frames.Length)
		{
			if (!_loop)
			{
				_clip = null;
				return;
			}
			// E.g. with 4 frames, 4.5 wraps to 0.5 and shows frame 0.
			_frame %= _clip.frames.Length;
		}
		spriteRenderer.sprite = _clip.frames[(int)_frame];
	}
}
