/*
 * Turns a UI button into a toggle that keeps its pressed look between clicks. After each click
 * mToggle flips, and SetState then swaps the normal and pressed sprites while it is on. OnInit
 * records the widget's original sprite as the normal one, for either a UISprite or a UI2DSprite.
 * The hover, press, drag and select overrides only make sure this setup has run. OnEnable is left
 * empty, so enabling the button does not reset how it looks.
 */
using UnityEngine;

/// <summary>
/// Mimics a UIButton and a UIToggle: will toggle a sprite to pressed state when clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Toggle")]
public class UIButtonToggle : UIButton
{
	bool mToggle = false;

	[System.NonSerialized]
	private UISprite mSprite;
	[System.NonSerialized]
	private UI2DSprite mSprite2D;

	[System.NonSerialized]
	private string mNormalSprite;
	[System.NonSerialized]
	private Sprite mNormalSprite2D;

	/// <summary>
	/// The state is set with the flag off, as OnClick does before it flips it: Pressed then shows
	/// pressedSprite and Normal the normal one.
	/// </summary>
	public bool toggle { get{return mToggle;} set{mToggle = false; if (value) SetState (State.Pressed, true); else SetState  (State.Normal, true); mToggle = value;} }

	protected override void OnInit ()
	{
		base.OnInit ();

		mSprite = mWidget as UISprite;
		mSprite2D = mWidget as UI2DSprite;

		if (mSprite != null)
			mNormalSprite = mSprite.spriteName;

		if (mSprite2D != null)
			mNormalSprite2D = mSprite2D.sprite2D;
	}

	protected override void OnDragOver ()
	{
		if (isEnabled && !mInitDone) OnInit ();
	}

	protected override void OnDragOut ()
	{
		if (isEnabled && !mInitDone) OnInit ();
	}
	
	protected override void OnSelect (bool isSelected)
	{
		if (isSelected && !mInitDone) OnInit ();
	}

	protected override void OnHover (bool isOver)
	{
		if (isEnabled && !mInitDone) OnInit ();
	}


	protected override void OnEnable(){}

	protected override void OnPress (bool isPressed)
	{
		if (isEnabled && !mInitDone) OnInit ();
	}
	
	public override void SetState (State state, bool immediate)
	{
		base.SetState (state, immediate);
		
		if (mSprite != null)
		{
			// Hover looks the same as Normal, and Disabled ignores the toggle.
			switch (state)
			{
			case State.Normal:
				SetSprite (mToggle == false ? mNormalSprite : pressedSprite);
				break;
			case State.Hover:
				SetSprite (mToggle == false ? mNormalSprite : pressedSprite);
				break;
			case State.Pressed:
				SetSprite (mToggle == false ? pressedSprite : mNormalSprite);
				break;
			case State.Disabled:
				SetSprite(disabledSprite);
				break;
			}
		}
		else if (mSprite2D != null)
		{
			switch (state)
			{
			case State.Normal:
				SetSprite (mToggle == false ? mNormalSprite2D : pressedSprite2D);
				break;
			case State.Hover:
				SetSprite (mToggle == false ? mNormalSprite2D : pressedSprite2D);
				break;
			case State.Pressed:
				SetSprite (mToggle == false ? pressedSprite2D : mNormalSprite2D);
				break;
			case State.Disabled:
				SetSprite(disabledSprite2D);
				break;
			}
		}

	}

	protected override void OnClick ()
	{
		// The click handlers run only when no other button is mid-click.
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
			// Uses the value before the flip. Example: a click from off shows the pressed sprite
			// and turns the toggle on; the next click shows the normal sprite and turns it off.
			SetState(State.Pressed, mToggle);
			mToggle = !mToggle;
		}
	}

}
