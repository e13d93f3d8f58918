// Stand-in for NGUI's UIButtonColor: tracks the state (normal, hover, pressed, disabled) of the widget on a button's object.

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	protected State mState = State.Normal;
	protected UIWidget mWidget;
	protected bool mInitDone = false;

	public virtual bool isEnabled
	{
		get { return enabled; }
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		mWidget = GetComponent<UIWidget>();
	}

	void Start()
	{
		if (!mInitDone) OnInit();
	}

	protected virtual void OnEnable()
	{
		if (mInitDone) SetState(State.Normal, true);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	protected virtual void OnDragOver()
	{
		if (isEnabled) SetState(State.Pressed, false);
	}

	protected virtual void OnDragOut()
	{
		if (isEnabled) SetState(State.Normal, false);
	}

	protected virtual void OnSelect(bool isSelected)
	{
		if (isEnabled) SetState(isSelected ? State.Hover : State.Normal, false);
	}

	/// <summary>
	/// This stub only records the state, while NGUI's UIButtonColor also tweens the target widget
	/// to the color set for that state.
	/// </summary>
	public virtual void SetState(State state, bool immediate)
	{
		if (!mInitDone) OnInit();
		mState = state;
	}
}
