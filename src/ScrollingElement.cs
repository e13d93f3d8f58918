/*
 * Caches its transform and, when a sprite renderer is present, replaces the default half width of
 * 2.5 with the sprite's horizontal extent.
 */
using UnityEngine;

public class ScrollingElement : MonoBehaviour
{
	public float halfwidth = 2.5f;
	
	//MONO CACHE
	public Transform cachedTransform {get; private set;}

	void Awake()
	{
		cachedTransform = transform;
		
		//calculate rpoper width
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		
		if (spriteRenderer != null)
		{
			halfwidth = spriteRenderer.bounds.extents.x;
		}
	}
}
