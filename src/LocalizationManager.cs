/*
 * Loads the localization text asset whose name matches the device's system language, ignoring
 * case, and falls back to the asset named ENGLISH; if neither exists, nothing is loaded.
 */
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
	public TextAsset[] assets;

	public void Start () {
		if(!localize()){
			localize("ENGLISH");
		}
	}

	/// <summary>
	/// A null argument matches asset names against Application.systemLanguage, otherwise against
	/// the given name; the first match wins.
	/// </summary>
	private bool localize(string forsedLang = null){
		for (int i = 0; i < assets.Length; i++) {
			var asset = assets[i];
			if (forsedLang == null) {
				if (Application.systemLanguage.ToString ().Equals (asset.name, System.StringComparison.OrdinalIgnoreCase)) {
					Localization.Load (asset);
					return true;
				}
			} else {
				if (asset.name.Equals (forsedLang, System.StringComparison.OrdinalIgnoreCase)) {
					Localization.Load (asset);
					return true;
				}
			}
		}
		return false;
	}
}
