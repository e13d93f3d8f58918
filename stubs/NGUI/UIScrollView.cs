// Stand-in for NGUI's UIScrollView: a scrolled panel; ResetPosition puts it back where it started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	private bool mStartKept;
	private Vector3 mStartPosition;
	private Vector2 mStartOffset;

	public UIPanel panel
	{
		get { return GetComponent<UIPanel>(); }
	}

	void Start()
	{
		if (mStartKept) return;
		mStartKept = true;
		mStartPosition = transform.localPosition;
		if (panel != null) mStartOffset = panel.clipOffset;
	}

	/// <summary>
	/// Restores the Start position; NGUI instead aligns content by its bounds.
	/// </summary>
	public void ResetPosition()
	{
		Start();
		DisableSpring();
		transform.localPosition = mStartPosition;
		if (panel != null) panel.clipOffset = mStartOffset;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}
}
