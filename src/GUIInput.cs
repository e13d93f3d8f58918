using UnityEngine;


/// Available actions for this GUI.
public class GUIInput : MonoBehaviour {
    /// <summary>
    /// Forwards the press as MAIN_MENU to the shared GuiFunctionality instance instead of acting
    /// here.
    /// </summary>
    public void onMainMenuClick() {
        Singleton<GuiFunctionality>.Instance.doClickAction(GuiFunctionality.GUIAction.MAIN_MENU);
    }
}
