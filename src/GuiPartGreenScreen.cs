using UnityEngine;

/**
 * Green Gui Part. Used to hide gameobjects behind this Gui Part, like when a mission ends or correct answer quiz is shown.
 */
public class GuiPartGreenScreen : GuiMenuPartBase 
{
	/**
	 * Background Texture refference
	 */  
	public GameObject greenBg;
	public GameObject blueBg;

	protected override void onAwake()
	{
		base.onAwake();
		// Beach, cave and underwater areas use the blue background; all others the green. Chosen
		// once at wake only.
		if(Singleton<GameLogic>.Instance.currentAreaType == eArea.BEACH || Singleton<GameLogic>.Instance.currentAreaType == eArea.CAVE || Singleton<GameLogic>.Instance.currentAreaType == eArea.UNDERWATER)
		{
			blueBg.SetActive( true );
			greenBg.SetActive( false );
		}else{
			blueBg.SetActive( false );
			greenBg.SetActive( true );
		}
	}

}
