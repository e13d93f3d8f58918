using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the world objects in play. Each frame of a run it updates them (pickups and animals test
/// the character, obstacles check for a crash) and stores those left behind the camera.
/// </summary>
public class SpawnManager : Singleton<SpawnManager>
{
	[HideInInspector]
	public List<BKObject> activeList = new List<BKObject>();

	void OnEnable()
	{
		GameLogic.onGameUpdate += updateObjects;
		GameLogic.onGameReset += storeAll;
	}

	void OnDisable()
	{
		GameLogic.onGameUpdate -= updateObjects;
		GameLogic.onGameReset -= storeAll;
	}

	public void addActiveList(BKObject obj)
	{
		if (activeList.Contains(obj))
			return;
		PoolManager.Instance.getHalfSizeAndPersistance(obj.bkId, ref obj.halfSize, ref obj.isPersist);
		activeList.Add(obj);
	}

	public void removeFromList(BKObject obj)
	{
		activeList.Remove(obj);
	}

	private void updateObjects()
	{
		float cameraLeft = Singleton<BKCamera>.Instance.cameraLeft;
		GameLogic logic = Singleton<GameLogic>.Instance;
		// Updates can store other objects, so the index is checked against the shrinking list; a
		// death ends the updates of the frame.
		for (int i = activeList.Count - 1; i >= 0 && logic.isGameRunning(); i--)
		{
			if (i >= activeList.Count)
				continue;
			BKObject obj = activeList[i];
			if (obj == null || !obj.inUse)
			{
				activeList.RemoveAt(i);
			}
			else if (!obj.isPersist && obj.transform.position.x + obj.halfSize < cameraLeft)
			{
				obj.StoreIntoPool();
			}
			else if (obj is Pickup)
			{
				((Pickup)obj).objectUpdate();
			}
			else if (obj is Obstacle)
			{
				((Obstacle)obj).checkHit();
			}
		}
		Singleton<CanopyManager>.Instance.updateCanopy();
	}

	private void storeAll(bool fullreset)
	{
		Singleton<CanopyManager>.Instance.reset();
		for (int i = activeList.Count - 1; i >= 0; i--)
		{
			BKObject obj = activeList[i];
			if (obj != null && obj.inUse)
				obj.StoreIntoPool();
		}
		activeList.Clear();
	}
}
