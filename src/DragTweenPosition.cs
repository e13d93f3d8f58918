using UnityEngine;

/// <summary>
/// Moves its object's localPosition from "from" to "to" over duration seconds of unscaled time,
/// so it runs while the game is paused. resetToBeginning starts it over.
/// </summary>
public class DragTweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1.0f;

	private float _time;

	public void resetToBeginning()
	{
		_time = 0.0f;
		transform.localPosition = from;
		enabled = true;
	}

	void Update()
	{
		_time += Time.unscaledDeltaTime;
		float t = Mathf.Clamp01(_time / duration);
		transform.localPosition = Vector3.Lerp(from, to, t);
		if (t >= 1.0f)
		{
			enabled = false;
		}
	}
}
