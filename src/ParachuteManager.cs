/*
 * Shows the current parachute's sprite on the normal and canopy gorilla renderers. Start collects
 * every SpriteRenderer under parachuteList, inactive ones included. setCurrentParachute finds the
 * one whose object name equals the parachute's ingameAssetUrl and copies its sprite, or clears
 * both renderers and the stored parachute for null.
 */
using UnityEngine;

public class ParachuteManager : Singleton<ParachuteManager>
{
	public GameObject parachuteList;
	public SpriteRenderer gorilaNormal;
	public SpriteRenderer gorilaCanopy;

	private SpriteRenderer[] parachuteRenderList;
	private Parachute currentParachute;

	public void Start () {
		parachuteRenderList = parachuteList.GetComponentsInChildren<SpriteRenderer>(true);
	}

	public Parachute getCurrentParachute(){
		return currentParachute;
	}

	public void setCurrentParachute(Parachute parachute) {
		if(parachute != null){
			var sprite = findParachuteSpriteByName (parachute.ingameAssetUrl).sprite;

			gorilaNormal.sprite = sprite;
			gorilaCanopy.sprite = sprite;

			// Stored only after both renderers have the new sprite.
			currentParachute = parachute;
		}else{
			gorilaNormal.sprite = null;
			gorilaCanopy.sprite = null;
			currentParachute = null;
		}
	}

	/// <summary>
	/// Returns the first exact name match in the array collected by Start, or null when none
	/// matches; Start must have run first.
	/// </summary>
	public SpriteRenderer findParachuteSpriteByName(string name){
		for (int i = 0; i < parachuteRenderList.Length; i++) {
			var renderer = parachuteRenderList [i];

			if(renderer.gameObject.name == name){
				return renderer;
			}
		}
		return null;
	}

}
