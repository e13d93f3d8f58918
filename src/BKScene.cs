using UnityEngine;

/// <summary>
/// A level chunk: its left edge is at x - minX and it is maxX wide. Activate puts its child objects
/// (floor platforms, bananas, obstacles, ...) into play; with a ropeHeight it also strings canopy
/// ropes across it at that height above its floor.
/// </summary>
public class BKScene : MonoBehaviour
{
	public enum eEntrance { NONE, CAVE, PIPE }

	const float POLE_DISTANCE = 6f;
	const float POLE_BELOW_ROPE = 2.43f;

	public eArea area;
	public int difficulty;
	public int category;
	public int index;
	public float minX;
	public float maxX;
	public eEntrance entrance;
	public bool noPlatforms;
	public float ropeHeight;
	[HideInInspector]
	public bool inUse;
	[HideInInspector]
	public bool isClone;

	private BKObject[] _objects;
	private Vector3[] _localPositions;

	public void Activate()
	{
		gameObject.SetActive(true);
		if (_objects == null)
		{
			_objects = GetComponentsInChildren<BKObject>(true);
			_localPositions = new Vector3[_objects.Length];
			for (int i = 0; i < _objects.Length; i++)
				_localPositions[i] = _objects[i].transform.localPosition;
		}

		for (int i = 0; i < _objects.Length; i++)
		{
			BKObject obj = _objects[i];
			obj.transform.localPosition = _localPositions[i];
			obj.gameObject.SetActive(true);
			obj.reset();
			obj.inUse = true;
			Singleton<SpawnManager>.Instance.addActiveList(obj);
			obj.onInit();
		}

		if (ropeHeight > 0)
			addCanopy();
	}

	private void addCanopy()
	{
		float left = transform.position.x - minX;
		float right = left + maxX;
		float y = transform.position.y + ropeHeight;
		for (float x = left; x < right; x += POLE_DISTANCE)
		{
			Singleton<CanopyManager>.Instance.addPole(new Vector2(x, y - POLE_BELOW_ROPE));
			Singleton<CanopyManager>.Instance.addRope(new Vector2(x, y), new Vector2(Mathf.Min(x + POLE_DISTANCE, right), y));
		}
	}

	public void clearAllPlatforms()
	{
		for (int i = 0; i < _objects.Length; i++)
		{
			if (_objects[i].inUse && _objects[i] is Platform)
				_objects[i].StoreIntoPool();
		}
	}

	/// <summary>
	/// Stores the objects beyond the camera's right edge and returns where the floor still in play
	/// ends (at least the camera's right edge).
	/// </summary>
	public float clearOffscreenObjects()
	{
		float cameraRight = Singleton<BKCamera>.Instance.cameraRight;
		float end = cameraRight;
		for (int i = 0; i < _objects.Length; i++)
		{
			BKObject obj = _objects[i];
			if (!obj.inUse)
				continue;
			float x = obj.transform.position.x;
			if (x > cameraRight)
				obj.StoreIntoPool();
			else if (obj is Platform)
				end = Mathf.Max(end, x + ((Platform)obj).width);
		}
		Singleton<CanopyManager>.Instance.removeOffScreenObjects();
		return end;
	}

	public void resetColliderList()
	{
		for (int i = 0; i < _objects.Length; i++)
		{
			if (_objects[i].inUse)
				_objects[i].StoreIntoPool();
		}
	}
}
