using UnityEngine;

/**
 * Popup Part. It's the base element for popups in the game. Works on PopupManager state machine to switch and promote popups. Identifies execution of care button events and action callbacks.
 * Takes into account the subpopup version used for quizzes.
 */
public class GuiPartPopup : GuiMenuPartBase 
{
	public UIButton YesButton;
	public UIButton NoButton;

	public UIButton TextYesButton;
	public UILabel TextYesLabel;

	public UIButton TextNoButton;
	public UILabel TextNoLabel;

	public UIButton ContinueButton;
	
    /**
     * Test to be shown.
     */
	public UILabel CenteredLabel;
		
	public GameObject RewardBackground;
	public GameObject NormalBackground;

	private PopupManager.PopupConfig currentPopupConfig;

	public void setPopupInfo( PopupManager.PopupConfig config )
	{
		currentPopupConfig = config;
		setPopupTexts( config.title, config.yesButtonText, config.noButtonText );

		showPopupButtons( config.type );
	}

	private void setPopupTexts( string text, string yesButton, string noButton )
	{
		// Null texts keep the label's previous content, which may be from an earlier popup.
		if( text != null )
		{
			CenteredLabel.text = Localization.Get( text );
		}
		
		if( yesButton != null )
		{
			TextYesLabel.text = Localization.Get( yesButton );
		}
		
		if( noButton != null )
		{
			TextNoLabel.text = Localization.Get( noButton );
		}
	}

	private void showPopupButtons( PopupManager.PopupType type )
	{
        // All buttons and the label are hidden first, so each type shows only its own set; an
        // unknown type shows nothing.
        resetButtons();

        switch( type )
        {
            case PopupManager.PopupType.YES_NO_POPUP:
			    CenteredLabel.gameObject.SetActive( true );
                
                YesButton.gameObject.SetActive( true );
                NoButton.gameObject.SetActive( true );
                break;
            
            case PopupManager.PopupType.CONTINUE_POPUP:
			    CenteredLabel.gameObject.SetActive( true );
                ContinueButton.gameObject.SetActive( true );
                break;
            
			// Conditional popups have no buttons; they close only through the conditions checked
			// in onUpdate.
			case PopupManager.PopupType.CONDITIONAL_POPUP:
				CenteredLabel.gameObject.SetActive( true );
				break;

			case PopupManager.PopupType.TEXT_BUTTON_YES_NO_POPUP:
				CenteredLabel.gameObject.SetActive( true );
				
				TextYesButton.gameObject.SetActive( true );
				TextNoButton.gameObject.SetActive( true );
				break;
            default:
				break;
		}
	}
	
	/**
	 * Resets all buttons of yes, no and continue, toggles them to false.
	 */
	private void resetButtons()
	{
        YesButton.gameObject.SetActive( false );
        NoButton.gameObject.SetActive( false );

		TextYesButton.gameObject.SetActive( false );
		TextNoButton.gameObject.SetActive( false );

        ContinueButton.gameObject.SetActive( false );
        CenteredLabel.gameObject.SetActive( false );
	}

	protected override void onUpdate()
	{
		base.onUpdate();
		
		// Conditions are polled each frame; conditionsActive is cleared after a match so success
		// or failure fires once, and success wins if both hold.
		if (currentPopupConfig.conditionsActive)
		{
			if (currentPopupConfig.updateDelegate != null)
			{
				currentPopupConfig.updateDelegate();
			}
			
			if (currentPopupConfig.succeedCondition != null && currentPopupConfig.succeedCondition())
			{
				// The popup closes before the success event runs, so the event may open a new
				// popup.
				Singleton<PopupManager>.Instance.closePopup();
				currentPopupConfig.conditionsActive = false;
				
				if (currentPopupConfig.succeedEvent != null)
				{
					currentPopupConfig.succeedEvent();
				}
			} 
			else if (currentPopupConfig.failCondition != null && currentPopupConfig.failCondition())
			{
				Singleton<PopupManager>.Instance.closePopup();
				currentPopupConfig.conditionsActive = false;
				
				if (currentPopupConfig.failEvent != null)
				{
					currentPopupConfig.failEvent();
				}
			}
		}
	}

	/**
	 * Close Popup and execute callbacks from current popup config for Yes Callback.
	 */
	public void onClickYes()
	{
		//invalid touch while animating
		if (isAnimating()) return;
	
		// The callback runs before the close, so a popup it opens can be affected by the close
		// unless the popup manager is told otherwise.
		if (currentPopupConfig.yesCallback != null)
		{
			currentPopupConfig.yesCallback();
		}
		Singleton<PopupManager>.Instance.closePopup();
	}
	
	/**
	 * Close Popup and execute callbacks from current popup config for no Callback.
	 */
	public void onClickNo()
	{
		//invalid touch while animating
		if (isAnimating()) return;
	
		if (currentPopupConfig.noCallback != null)
		{
			currentPopupConfig.noCallback();
		}
		Singleton<PopupManager>.Instance.closePopup();
	}
	
	/**
	 * Close Popup and execute callbacks from current popup config for Continue callback.
	 */
	public void onClickContinue()
	{
		//invalid touch while animating
		if (isAnimating()) return;
	
		if (currentPopupConfig.continueCallback != null)
		{
			currentPopupConfig.continueCallback();
		}
		Singleton<PopupManager>.Instance.closePopup();
	}
}
