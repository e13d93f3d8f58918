/*
 * Deactivates both the missions popup object and its animator's object through the shared GUI
 * singleton.
 */
using UnityEngine;


public class DisableMissionPopup : MonoBehaviour
{
    public void disableMissionPopup()
    {
        Singleton<GuiFunctionality>.Instance._popupMissions.gameObject.SetActive(false);
        Singleton<GuiFunctionality>.Instance._popupMissionsAnimator.gameObject.SetActive(false);
    }
}
