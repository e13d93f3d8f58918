/*
 * Sends analytics events only to the Unity console: initFlurry logs a session start and logEvent
 * logs one event, and neither keeps state or needs the other called first.
 */
using UnityEngine;

/// <summary>
/// The game's Flurry analytics wrapper: every event goes to the log.
/// </summary>
public class FlurryUtil : Singleton<FlurryUtil>
{
	/// <summary>
	/// Renaming a value changes the text logEvent writes for it.
	/// </summary>
	public enum Event
	{
		id101_Check_Ads,
		id104_Visit_GameCenter,
		id105_Visit_Facebook_Page,
		id106_Visit_Twitter_Page,
		id107_Accept_Notifications,
		id108_Reject_Notifications,
		id109_Finish_Loading,
		id110_Finish_Connecting_GameServices,
		id202_TurnOn_Tutorial,
		id203_MoreGames,
		id204_Restore_Purchase,
		id205_CloudOn,
		id206_CloudOff,
		id309_Buy_Hat_With_Bananas,
		id314_Number_of_Runs_Since_Last_BananaItem,
		id315_Banana_Stash_when_Purchasing,
		id321_Get_Free_Bananas,
		id331_Get_Free_GoldenHearts,
		id400_Play,
		id401_Pause,
		id402_Restart,
		id403_Continue,
		id404_Complete_Mission,
		id420_Use_Cheetah_Normal,
		id421_Use_Cheetah_Advanced,
		id422_Revive_RedHeart,
		id431_Revive_GoldenHeart,
		id433_Purchase_GoldenHeart_in_ReviveShop,
		id512_Perform_Action_Promo,
		FreeGoldenHeartPopUp,
		Use_First_5_GoldenHearts,
		Missions,
		Missions_Resolution
	}

	public void initFlurry()
	{
		Debug.Log("Flurry: session started");
	}

	/// <summary>
	/// The event is turned into text by its enum name, so id400_Play logs as "Flurry: id400_Play";
	/// a number with no named value logs as that number.
	/// </summary>
	public void logEvent(Event evt)
	{
		Debug.Log("Flurry: " + evt);
	}
}
