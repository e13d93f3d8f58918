// Stand-in for NGUI's UICamera: the event camera; the host sets where the last touch hit in world space.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Vector3 lastWorldPosition;
}
