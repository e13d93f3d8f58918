/*
 * Each time the object is enabled, fills three localized captions and the stored best and total
 * values, skipping any label that is not set.
 */
using UnityEngine;

public class GuiStatBestTotal : MonoBehaviour {
	public string bestString;
	public string totalString;
	public string titleString;

	public UILabel bestText;
	public UILabel totalText;
	public UILabel valueTotalText;
	public UILabel valueBestText;
	public UILabel titleText;

	public ProfileData totalValue;
	public ProfileData bestValue;

	void OnEnable(){
		if(bestText){
			bestText.text = Localization.Get(bestString);
		}
		if(totalText){
			totalText.text = Localization.Get(totalString);
		}
		if(titleText)
		{
			titleText.text = Localization.Get(titleString);
		}
        if (valueTotalText)
        {
            valueTotalText.text = ProfileManager.getData(totalValue).ToString();
        }
		if(valueBestText){
			valueBestText.text = ProfileManager.getData(bestValue).ToString();
		}
	}

}
