// Stand-in for NGUI's UIWidgetContainer: the base of the interactive scripts.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
