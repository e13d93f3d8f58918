/*
 * Swaps the hat sprite shown on nine gorilla pose renderers. Start gathers every SpriteRenderer
 * under hatList, inactive ones included. setCurrentHat looks up the child whose object name equals
 * the hat's ingameAssetUrl and copies its sprite to all nine poses, or clears them all for a null
 * hat. Start must run before a hat is set, because the lookup walks the array Start fills.
 */
using UnityEngine;

public class HatManager : Singleton<HatManager>
{
	public GameObject hatList;
	public SpriteRenderer gorilaIntro;
	public SpriteRenderer gorilaIntro2;
	public SpriteRenderer gorilaNormal;
	public SpriteRenderer gorilaHog;
	public SpriteRenderer gorilaToucan;
	public SpriteRenderer gorilaWater;
	public SpriteRenderer gorilaTurtle;
	public SpriteRenderer gorilaBoost;
	public SpriteRenderer gorilaCanopy;

	/// <summary>
	/// Filled once in Start; the true argument makes inactive children part of the search too.
	/// </summary>
	private SpriteRenderer[] hatRenderList;
	private Hat currentHat;

	public void Start () {
		hatRenderList = hatList.GetComponentsInChildren<SpriteRenderer>(true);
	}

	public void setCurrentHat(Hat hat) {

		currentHat = hat;

		if(hat != null){
			var sprite = findHatSpriteByName (hat.ingameAssetUrl).sprite;

			gorilaIntro.sprite = sprite;
			gorilaIntro2.sprite = sprite;
			gorilaNormal.sprite = sprite;
			gorilaHog.sprite = sprite;
			gorilaToucan.sprite = sprite;
			gorilaWater.sprite = sprite;
			gorilaTurtle.sprite = sprite;
			gorilaBoost.sprite = sprite;
			gorilaCanopy.sprite = sprite;
		}else{
			gorilaIntro.sprite = null;
			gorilaIntro2.sprite = null;
			gorilaNormal.sprite = null;
			gorilaHog.sprite = null;
			gorilaToucan.sprite = null;
			gorilaWater.sprite = null;
			gorilaTurtle.sprite = null;
			gorilaBoost.sprite = null;
			gorilaCanopy.sprite = null;
		}

	}

	public Hat getCurrentHat(){
		return currentHat;
	}
		
	/// <summary>
	/// Linear scan that returns the first renderer whose object name equals name exactly, or null
	/// when none does; with duplicate names the child earlier in hierarchy order wins.
	/// </summary>
	public SpriteRenderer findHatSpriteByName(string name){
		for (int i = 0; i < hatRenderList.Length; i++) {
			var renderer = hatRenderList [i];

			if(renderer.gameObject.name == name){
				return renderer;
			}
		}
		return null;
	}
}
