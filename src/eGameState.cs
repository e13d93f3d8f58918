/// <summary>
/// GameLogic's game phase; MAIN_MENU is 0, the state before the first reset.
/// </summary>
public enum eGameState
{
	MAIN_MENU,
	WAITING_START,
	PLAYING,
	GAME_OVER,
	SHOWING_GAME_TUTORIAL
}
