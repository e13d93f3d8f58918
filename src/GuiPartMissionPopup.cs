using UnityEngine;

/**
 * Mission Popup Part. Advises the player about completion of a mission. Uses the Mission class to retrieve the mission info and trigger the gui part
 */
public class GuiPartMissionPopup : GuiMenuPartBase 
{
    /**
     * Mission Icon. Atlas should match the Mission Atlas, though it's managed in hand by strings.
     */
    public UISprite popupMissionIcon;
    
    /**
     * Localized Text for this mission.
     */
    public UILabel popupMissionText;
    
    /**
     * Audio clip for Mission completion.
     */
    public AudioClip winMission;
    
    protected override void onEnableActions()
    {
        // The part deactivates itself once its entry tween ends, so each show is one pass.
        playTweens(UITweener.MenuTweenType.Begin, deactivatePart, GuiController.MenuType.None);
    }
    
    /**
     * Retrieve Mission info from a mission class piece.
     * \param mission The mission play reference for which the prompt will be shown
     */
    public void SetMissionPopupInfo( Mission mission )
    {
        // The mission's image string is used as a sprite name, so it must exist in the icon's
        // atlas.
        popupMissionIcon.spriteName = mission._imageURL;
        popupMissionText.text = Localization.Get( mission._titleTextKey );
		Singleton<SoundManager>.Instance.playSound( winMission, false );
		Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id404_Complete_Mission );

		AnalyticsManager.instance.RegisterEvent( "Engagement", "Complete Mission", mission._missionIndex.ToString() );

	}
}
