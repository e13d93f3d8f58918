// Stand-in for NGUI's UIButton: on click runs its onClick delegates (with current set) and swaps sprites by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string pressedSprite;
	public string disabledSprite;
	public Sprite pressedSprite2D;
	public Sprite disabledSprite2D;

	private string mNormalSprite;
	private Sprite mNormalSprite2D;

	protected override void OnInit()
	{
		base.OnInit();
		UISprite sprite = mWidget as UISprite;
		if (sprite != null) mNormalSprite = sprite.spriteName;
		UI2DSprite sprite2D = mWidget as UI2DSprite;
		if (sprite2D != null) mNormalSprite2D = sprite2D.sprite2D;
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		switch (state)
		{
		case State.Pressed:
			SetSprite(pressedSprite);
			SetSprite(pressedSprite2D);
			break;
		case State.Disabled:
			SetSprite(disabledSprite);
			SetSprite(disabledSprite2D);
			break;
		default:
			SetSprite(mNormalSprite);
			SetSprite(mNormalSprite2D);
			break;
		}
	}

	protected virtual void OnClick()
	{
		// In this stub, isEnabled is only the component's enabled flag; NGUI's UIButton also
		// requires an enabled collider before a click runs onClick.
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}

	protected void SetSprite(string sp)
	{
		UISprite sprite = mWidget as UISprite;
		if (sprite != null && !string.IsNullOrEmpty(sp)) sprite.spriteName = sp;
	}

	protected void SetSprite(Sprite sp)
	{
		UI2DSprite sprite = mWidget as UI2DSprite;
		if (sprite != null && sp != null) sprite.sprite2D = sp;
	}
}
