/*
 * At Start, sets the UILabel on this object to the localized leaderboards text.
 */
using UnityEngine;

public class LeaderboardsButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		UILabel label = gameObject.GetComponent<UILabel>();
		label.text = Localization.Get("leaderboards");
	}
}
