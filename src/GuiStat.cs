/*
 * Each time the object is enabled, shows a localized title and a stored profile value, skipping
 * any label that is not set.
 */
using UnityEngine;

public class GuiStat : MonoBehaviour {

	public string title;
	public ProfileData value;

	public UILabel titleText;
	public UILabel valueText;

	void OnEnable(){
		if(titleText){
			titleText.text = Localization.Get(title);
		}
		if(valueText){
			valueText.text = ProfileManager.getData(value).ToString();
		}
	}
}
