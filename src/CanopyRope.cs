/*
 * Stores a rope's end points and slope, moves its object to the start, and gives the rope's height
 * at any x.
 */
using UnityEngine;

/// <summary>
/// A straight rope between two poles; rotation is its slope in degrees.
/// </summary>
public class CanopyRope : BKObject
{
	[HideInInspector]
	public Vector2 startPoint;
	[HideInInspector]
	public Vector2 endPoint;
	[HideInInspector]
	public float rotation;

	public void configureRope(Vector2 start, Vector2 end)
	{
		startPoint = start;
		endPoint = end;
		rotation = Mathf.Atan2(end.y - start.y, end.x - start.x) * Mathf.Rad2Deg;
		_cachedTransform.position = start;
		_cachedTransform.localRotation = Quaternion.Euler(0f, 0f, rotation);
	}

	public void resetRope()
	{
		startPoint = endPoint = Vector2.zero;
		rotation = 0f;
	}

	/// <summary>
	/// Lerp clamps t to 0..1, so an x past either end gets that end's height; (0,2) to (6,5) at x 2
	/// gives 3.
	/// </summary>
	public float getRopeHigh(float posX)
	{
		float t = (posX - startPoint.x) / (endPoint.x - startPoint.x);
		return Mathf.Lerp(startPoint.y, endPoint.y, t);
	}
}
