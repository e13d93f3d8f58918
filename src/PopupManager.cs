/*
 * Shows popups one at a time through GuiController and queues the rest. Each public show method
 * builds a PopupConfig and hands it to showOrQueuePopup, which displays it at once only when
 * nothing is active and the queue is empty. Update then dequeues the next config in any frame
 * where popupActive is false. closePopup clears the active state so the queue can drain, unless
 * avoidNextPopupClose marked the current popup to survive one close request.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : Singleton<PopupManager>
{
	/// <summary>
	/// Configs wait here in arrival order and are shown first in, first out.
	/// </summary>
	private Queue<PopupConfig > popupQueue = new Queue<PopupConfig>();
	private PopupConfig currentPopup;
	/// <summary>
	/// True from the moment a popup is shown until closePopup or a forced request clears it; it
	/// gates both immediate display and dequeuing.
	/// </summary>
	private bool popupActive;

	public enum PopupType {YES_NO_POPUP, CONTINUE_POPUP, CONDITIONAL_POPUP, TEXT_BUTTON_YES_NO_POPUP, BLACK_SCREEN};

	public delegate void PopupDelegate();
	public delegate void UpdateDelegate();
	public delegate bool ConditionDelegate();

	public class PopupConfig
	{
		/// <summary>
		/// A popup built without an explicit type shows as BLACK_SCREEN.
		/// </summary>
		public PopupType type = PopupType.BLACK_SCREEN;
		public string title;
		public string yesButtonText;
		public string noButtonText;
		public EventDelegate.Callback yesCallback;
		public EventDelegate.Callback noCallback;
		public EventDelegate.Callback continueCallback;
		public PopupManager.UpdateDelegate updateDelegate;
		public PopupManager.ConditionDelegate succeedCondition;
		public PopupManager.ConditionDelegate failCondition;
		public PopupManager.PopupDelegate succeedEvent;
		public PopupManager.PopupDelegate failEvent;
		public bool conditionsActive;
		public bool avoidClose;
	}

	public void showTextButtonPopup(string title, string yesButtonText, string noButtonText, EventDelegate.Callback yesCallback = null, EventDelegate.Callback noCallback = null, EventDelegate.Callback continueCallback = null, bool forcePopup = false){
		PopupConfig config = new PopupConfig();
		config.type = PopupType.TEXT_BUTTON_YES_NO_POPUP;
		config.yesCallback = yesCallback;
		config.noCallback = noCallback;
		config.continueCallback = continueCallback;
		config.title = title;
		config.yesButtonText = yesButtonText;
		config.noButtonText = noButtonText;
		showOrQueuePopup(config, forcePopup);
	}

	public void showPopup( string title, UpdateDelegate updateDelegate, ConditionDelegate succeedCondition, ConditionDelegate failCondition, PopupDelegate succeedEvent, PopupDelegate failEvent, bool forcePopup = false ){
		PopupConfig config = new PopupConfig();
		config.type = PopupType.CONDITIONAL_POPUP;
		config.updateDelegate = updateDelegate;
		config.succeedCondition = succeedCondition;
		config.failCondition = failCondition;
		config.succeedEvent = succeedEvent;
		config.failEvent = failEvent;
		// Only this conditional builder sets conditionsActive; the other builders leave it false.
		config.conditionsActive = true;
		config.title = title;
		showOrQueuePopup(config, forcePopup);
	}
		
	public void showPopup( PopupType type, string title, EventDelegate.Callback yesCallback = null, EventDelegate.Callback noCallback = null, EventDelegate.Callback continueCallback = null, bool forcePopup = false){
		PopupConfig config = new PopupConfig();
		config.yesCallback = yesCallback;
		config.noCallback = noCallback;
		config.continueCallback = continueCallback;
		config.title = title;
		config.type = type;
		showOrQueuePopup(config, forcePopup);
	}

	private void showOrQueuePopup(PopupConfig config, bool forcePopup){
		// Requiring an empty queue keeps the order, so a new popup cannot jump ahead of ones
		// already waiting.
		if(!popupActive && popupQueue.Count == 0){
			currentPopup = config;
			Singleton<GuiController>.Instance.showPopup(currentPopup);
			popupActive = true;
		}else{
			popupQueue.Enqueue(config);
			// Forcing clears the flag so the next Update shows the queue head while the current
			// popup is still up; that head is the oldest waiting config, not necessarily this one.
			if(forcePopup){
				popupActive = false;
			}
		}
	}

	public void closePopup(){
		if (currentPopup == null) {
			return;
		}
		// One close request is swallowed and the flag reset, so the following call closes
		// normally.
		if (currentPopup.avoidClose) {
			currentPopup.avoidClose = false;
		} else {
			Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
			Singleton<GuiController>.Instance.closePopup ();
			currentPopup = null;
			popupActive = false;
		}
	}

	public bool isPopupActive(){
		return popupActive;
	}

	public PopupType getCurrentType(){
		// Call only while a popup is current, since currentPopup is null again after a close.
		return currentPopup.type;
	}

	public void avoidNextPopupClose() {
		currentPopup.avoidClose = true;
	}

	public void Update () {
		// Shows at most one queued popup per frame, and only after the previous one was closed or
		// a forced request cleared the flag.
		if(!popupActive && popupQueue.Count > 0){
			currentPopup = popupQueue.Dequeue();
			Singleton<GuiController>.Instance.showPopup(currentPopup);
			popupActive = true;
		}
	}
}
