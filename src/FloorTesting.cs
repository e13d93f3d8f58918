/*
 * Spawns random floor sprites side by side at height m_floorHigh, keeps the strip filled ahead of
 * the camera, and destroys pieces the camera has passed; m_lastDrawPosition is the x where the
 * next piece starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloorTesting : MonoBehaviour 
{
	public Sprite[] m_floorParts;
	public float m_floorHigh;
	public Camera m_mainCamera;
	List<GameObject> m_floorElements;
	float m_lastDrawPosition;

	// Use this for initialization
	void Start () 
	{
		//create ground
		m_floorElements = new List<GameObject>();
		float cameraPosition = m_mainCamera.transform.position.x;
		m_lastDrawPosition = cameraPosition - m_mainCamera.orthographicSize;
		// Fills from orthographicSize left of camera x to orthographicSize plus 4 to its right;
		// m_floorParts needs at least one sprite of nonzero width or this loop cannot end.
		while ( m_lastDrawPosition < cameraPosition + m_mainCamera.orthographicSize + 4.0f)
		{
			createRandomGround();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		float cameraPosition = m_mainCamera.transform.position.x;
		if ( m_lastDrawPosition < cameraPosition + m_mainCamera.orthographicSize + 4.0f)
		{
			createRandomGround();
		}
		//destroy extra ground
		for (int i = m_floorElements.Count - 1; i >= 0; --i)
		{
			GameObject groundObject = m_floorElements[i];
			if ( groundObject.transform.position.x <= cameraPosition - m_mainCamera.orthographicSize - 2.0f)
			{
				m_floorElements.RemoveAt(i);
				Object.Destroy(groundObject);
			}
		}
	}


	void createRandomGround()
	{
		int random = Random.Range(0, m_floorParts.Length);
		GameObject groundPart = new GameObject("TestGround");
		SpriteRenderer groundRenderer = groundPart.AddComponent<SpriteRenderer>();
		groundRenderer.sprite = m_floorParts[random];
		float size = m_floorParts[random].bounds.extents.x;
		// The centre goes half a width past the last edge, so neighbouring pieces touch.
		groundPart.transform.position = new Vector2(m_lastDrawPosition + size, m_floorHigh);
		m_floorElements.Add(groundPart);
		m_lastDrawPosition += size * 2.0f;
	}
}
