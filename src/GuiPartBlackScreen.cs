/**
 * Black Gui Part. Used to hide gameobjects behind this Gui Part, like when a mission ends or correct answer quiz is shown.
 */
public class GuiPartBlackScreen : GuiMenuPartBase
{
	private bool wasPaused = false;
	
	/**
	 * Actions done when gui is enabled
	 * \note Internal - users can't call this function.
	 */ 
	protected override void onEnableActions()
	{
		// Remembers whether the game was already paused so disabling does not unpause a pause it
		// did not start.
		wasPaused = Singleton<GameLogic>.Instance.isPaused();
		if (!wasPaused)
		{
			Singleton<GameLogic>.Instance.Pause(true);
		}
	}
	
	/**
	 * Actions done when gui is disabled
	 * \note Internal - users can't call this function.
	 */ 
	protected override void onDisableActions()
	{
		if (!wasPaused)
		{
			Singleton<GameLogic>.Instance.Pause(false);
		}
	}
}
