/*
 * Base class for menus that play grouped tween animations. Awake caches every tween marked Begin
 * or End on tweenObjects, with the longest duration plus delay for each type. playTweens restarts
 * one group and starts a countdown of that length. onUpdate then waits until every tween in the
 * group has finished, disables them and fires onAnimFinish. Subclasses extend the on* hooks
 * instead of the engine callbacks, and animBlockTimer at -1 means idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiBase : MonoBehaviour {

	public delegate void simpleDelegate();
	public event simpleDelegate onAnimFinish;

	//tweens
	public GameObject[] tweenObjects;
	protected UITweener.MenuTweenType animTweenType;
	protected float animBlockTimer = -1f;
	protected Dictionary<UITweener.MenuTweenType, List<UITweener>> tweensCache = new Dictionary<UITweener.MenuTweenType, List<UITweener>>();
	protected Dictionary<UITweener.MenuTweenType, float> tweensCacheDuration = new Dictionary<UITweener.MenuTweenType, float>();

	void Awake() {
		onAwake();
	}

	protected virtual void onAwake() {
		cacheTweensForType(tweenObjects, UITweener.MenuTweenType.Begin);
		cacheTweensForType(tweenObjects, UITweener.MenuTweenType.End);
	}

	void OnEnable(){
		// Enabling the menu again drops any pending animation, so a callback from before it was
		// disabled never fires.
		animBlockTimer = -1f;
		onEnableActions();
	}

	protected virtual void onEnableActions() { }

	void OnDisable() {
		onDisableActions();
	}

	protected virtual void onDisableActions() { }

	void Update() {
		onUpdate();
	}

	protected virtual void onUpdate() {
		if (animBlockTimer >= 0){

			animBlockTimer -= Time.unscaledDeltaTime;
			if (animBlockTimer <= 0){
				if (tweensEnded(animTweenType)){
					endTweens(animTweenType);
					animBlockTimer = -1f;
					if (onAnimFinish != null)
						onAnimFinish();
				} else {
					// If the countdown expires before every tween has finished, the timer is held
					// at 0 and checked again each frame.
					animBlockTimer = 0;
				}
			}
		}
	}

	protected void cacheTweensForType(GameObject[] objects, UITweener.MenuTweenType type) {
		// A second cache call for the same type logs an error and keeps the first list.
		if (tweensCache.ContainsKey(type)) {
			Debug.LogError ("tweens for type " + type.ToString() + " already cached");
			return;
		}

		tweensCache [type] = new List<UITweener> ();
		float duration = 0;
		float delay = 0;

		for (int i=0; i<objects.Length; i++) {

			Component[] comps = objects [i].GetComponents<UITweener> ();				
			for(int c = 0; c < comps.Length; c++) {
				var anim = comps [c] as UITweener;

				if (anim.tweenType == type) {
					tweensCache [type].Add (anim);
					// Keeps the tween whose duration plus delay is largest. Example: (0.3, 0.2)
					// and (0.4, 0) give 0.5.
					if (duration + delay < anim.duration + anim.delay) {
						duration = anim.duration;
						delay = anim.delay;
					}
				}
			}
		}

		tweensCacheDuration [type] = duration + delay;
	}

	public virtual void playTweens(UITweener.MenuTweenType type, simpleDelegate method=null, GuiController.MenuType nextMenu = GuiController.MenuType.MainMenu) {
		
		// Assigning here replaces any callback still waiting from an earlier call.
		onAnimFinish = method;
		animBlockTimer = tweensCacheDuration[type];
		animTweenType = type;
		// With no tweens of this type, or a total length of 0, the callback fires at once and no
		// tween is started.
		if(animBlockTimer <= 0) {
			animBlockTimer = -1f;
			if(onAnimFinish != null) {
				onAnimFinish();
			}
		} else {
			List<UITweener> animList = tweensCache[type];
			for(int c = 0; c < animList.Count; c++) {
				animList[c].ResetToBeginning();
				animList[c].enabled = true;
			}
		}
	}

	protected void endTweens(UITweener.MenuTweenType type){
		List<UITweener> animList =tweensCache[type];
		for(int c = 0; c < animList.Count; c++) {
			animList[c].enabled = false;
		}
	}

	protected bool tweensEnded(UITweener.MenuTweenType type){
		List<UITweener> animList = tweensCache[type];
		for(int c = 0; c < animList.Count; c++) {
			if(!animList[c].isFinished()) {
				return false;
			}
		}
		return true;
	}

	public bool isAnimating()
	{
		return animBlockTimer >= 0f;
	}
}
