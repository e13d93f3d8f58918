// Stand-in for NGUI's SpringPanel: eases a scroll panel toward a target local position, then disables itself.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	const float Strength = 10f;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = before + (target - before) * (1f - (float)System.Math.Exp(-Strength * Time.unscaledDeltaTime));
		Vector3 left = target - after;
		if (Mathf.Abs(left.x) + Mathf.Abs(left.y) + Mathf.Abs(left.z) < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = new Vector2(panel.clipOffset.x - (after.x - before.x), panel.clipOffset.y - (after.y - before.y));
	}
}
