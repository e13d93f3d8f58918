/*
 * Builds a parallax layer that shows pooled copies of its prefabs at intervals as the camera
 * moves. Awake fills the inactive pool. setActive hooks updateSO to the camera's late update and
 * to game reset, and shows a first element. Each update shifts the layer by a fraction of camera
 * travel, returns elements past the camera's left edge to the pool, and spawns a random pooled
 * element once nextSpawnPos falls behind that edge. cloudStart, cloudSpawn and mountainSpawn set
 * the start offset and the next spawn point.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollingObject : MonoBehaviour {
	private GameObject scrollingObj;
    public List<GameObject> scrollingObjs = new List<GameObject>();
    /// <summary>
    /// Range, in camera widths from the camera's left edge, for where the first element appears.
    /// </summary>
    public Vector2 initialSpawnRateByScreens;
    /// <summary>
    /// Range, in camera widths past the left edge at spawn time, for the next spawn point when
    /// onSpawn is empty.
    /// </summary>
    public Vector2 spawnRateByScreens;
	public float spawnPositionByScreens;
    /// <summary>
    /// Share of camera travel applied to the layer. At 0, elements stay fixed in the world; at 1,
    /// they stay fixed on screen.
    /// </summary>
    public float scrollingFactor;
    public bool ignoreInLQ;
    /// <summary>
    /// Copies per prefab, so the pool holds scrollingObjs.Count times this value.
    /// </summary>
    public int copiesInPool = 1;

    public List<EventDelegate> onStart = new List<EventDelegate>();
    public List<EventDelegate> onSpawn = new List<EventDelegate>();

    private Vector3 _startingPos = Vector3.zero;
	/// <summary>
	/// A spawn happens once the camera's left edge reaches or passes this x.
	/// </summary>
	private float nextSpawnPos;
	private bool _active = false;

	/// <summary>
	/// Camera center when the layer last started; the layer offset is measured from it.
	/// </summary>
	private float _activedCameraX;

	private List<ScrollingElement> activeSEs = new List<ScrollingElement>();
	private List<ScrollingElement> inactiveSEs = new List<ScrollingElement>();

	/// <summary>
	/// Ensures the pool is built only once.
	/// </summary>
	private bool _createInactiveObjects = true;

	private Transform _cachedTransform;

	void Awake()
	{
		_cachedTransform = transform;

		if (_createInactiveObjects)
		{
			for (int i = 0; i < scrollingObjs.Count; i++)
			{
				for (int n = 0; n < copiesInPool; n++)
				{
					GameObject inactiveObj = Instantiate(scrollingObjs[i]) as GameObject;
					inactiveObj.transform.parent = _cachedTransform;
					inactiveObj.SetActive(false);
					inactiveSEs.Add(inactiveObj.GetComponent<ScrollingElement>());
				}
			}
			_createInactiveObjects = false;
		}
	}

	/// <summary>
	/// Returns every active element to the pool and, while active, starts again with a first
	/// element.
	/// </summary>
	public void resetSO()
	{
		for (int i = activeSEs.Count - 1; i >= 0; i--)
		{
			ScrollingElement scrollingElement = activeSEs[i];
			scrollingElement.gameObject.SetActive(false);
			inactiveSEs.Add(scrollingElement);
		}
		activeSEs.Clear();

		if (_active)
			showStartObject();
	}

	public void onLateGameReset(bool fullreset = true)
	{
		if (fullreset)
		{
			resetSO();
		}
	}

	private void updateSO()
    {
		float cameraX = Singleton<BKCamera>.Instance.cameraCenterX;

		// For example, if the camera has moved 20 with a factor of 0.25, the layer sits at 5, so
		// its elements drift at three quarters of camera speed on screen.
		Vector3 position = new Vector3((cameraX - _activedCameraX) * scrollingFactor, 0f, 0f);
        _cachedTransform.position = position;

        float cameraLeft = Singleton<BKCamera>.Instance.cameraLeft;

		for (int i = activeSEs.Count - 1; i >= 0; i--)
		{
			ScrollingElement scrollingElement = activeSEs[i];

			float x = scrollingElement.cachedTransform.position.x;
			float halfwidth = scrollingElement.halfwidth;

			float endPos = x + halfwidth;

			// An element is retired only once x plus halfwidth lies left of the camera.
			if (endPos < cameraLeft)
			{
				scrollingElement.gameObject.SetActive(false);
				inactiveSEs.Add(scrollingElement);
				activeSEs.RemoveAt(i);
			}
		}

		if (nextSpawnPos <= cameraLeft && _active == true)
		{
			spawnSObject(spawnPositionByScreens * Singleton<BKCamera>.Instance.cameraWidth, cameraLeft);
		}
	}

	private void spawnSObject(float x, float cameraLeftX)
    {
        // With an empty pool nothing is shown, but the next spawn point is still handled below.
        if (inactiveSEs.Count == 0)
        {
            Debug.Log("Not inactive objects to spawn, ignore this spawn. Name: " + gameObject.name);
        }
        else
        {
            int index = Random.Range(0, inactiveSEs.Count);

            ScrollingElement se = inactiveSEs[index];
            inactiveSEs.RemoveAt(index);
            se.gameObject.SetActive(true);

            // Keeps the element's own y and adds _startingPos; afterwards the element moves with
            // the layer.
            se.cachedTransform.position = new Vector3(cameraLeftX + x, se.cachedTransform.position.y, 0f) + _startingPos;
            activeSEs.Add(se);
        }

        // When onSpawn has listeners, this method leaves nextSpawnPos unchanged, so they must set
        // it.
        if (onSpawn.Count == 0)
        {
            nextSpawnPos = cameraLeftX + Random.Range(spawnRateByScreens.x, spawnRateByScreens.y) * Singleton<BKCamera>.Instance.cameraWidth;
        }
        else
        {
            EventDelegate.Execute(onSpawn);
        }
    }

	/// <summary>
	/// True always shows a new first element, even when already active. Subscriptions change only
	/// when the state flips, so handlers are never added twice.
	/// </summary>
	public void setActive(bool value)
	{
		if (value == true)
		{
			showStartObject();
		}
		if (value == this._active)
			return;

		this._active = value;
        if (this._active)
        {
            BKCamera.onLateUpdate += updateSO;
            GameLogic.onLateGameReset += onLateGameReset;
        }
        else {
            BKCamera.onLateUpdate -= updateSO;
            GameLogic.onLateGameReset -= onLateGameReset;
        }
	}

	public void showStartObject()
	{
		//Spawn the first element.
		float cameraX = Singleton<BKCamera>.Instance.cameraCenterX;
		// Resets the layer to the origin and records the camera center, so offsets restart from
		// zero.
		_activedCameraX = cameraX;

		Vector3 position = new Vector3(0f, 0f, 0f);
		_cachedTransform.position = position;
		
		float cameraLeftX = Singleton<BKCamera>.Instance.cameraLeft;
        float initSpawn = Random.Range(initialSpawnRateByScreens.x, initialSpawnRateByScreens.y) * Singleton<BKCamera>.Instance.cameraWidth;

        spawnSObject(initSpawn, cameraLeftX);

        EventDelegate.Execute(onStart);
    }

    public void cloudStart()
    {
        // Random vertical offset between 0.5 and 1.5 added to each spawned element.
        _startingPos = new Vector3(0f, 0.5f + Random.value, 0f);
    }

    public void cloudSpawn()
    {
        // Next spawn point is 6 units past the right edge, plus up to one camera width scaled by
        // the character's desired velocity.
        nextSpawnPos = Singleton<BKCamera>.Instance.cameraRight + 6.0f + (Singleton<BKCamera>.Instance.cameraWidth * Random.value * Singleton<GameLogic>.Instance.mainChar.getDesiredVelocity());
    }

    public void mountainSpawn()
    {
        // Same pattern, but starting 3.5 camera widths past the right edge.
        nextSpawnPos = Singleton<BKCamera>.Instance.cameraRight + (Singleton<BKCamera>.Instance.cameraWidth * 3.5f) + (Singleton<BKCamera>.Instance.cameraWidth * Random.value * Singleton<GameLogic>.Instance.mainChar.getDesiredVelocity());
    }
}
