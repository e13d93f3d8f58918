/*
 * Recycles gameplay objects by BKId: every instance ever created stays in its id list, and an
 * inUse flag on BKObject marks which ones are handed out, so store only clears the flag and
 * deactivates. Awake turns the inspector lists into dictionaries of idle instances, prefab
 * variants per id, and per-id size and persistence data, then shuffles each list. When no idle
 * instance fits, the prefab of a random variant is loaded from Resources, instantiated and
 * appended to its list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour {
	
	static PoolManager _instance;
	public static PoolManager Instance {
		get {
			if(_instance == null)
			{
				_instance = (PoolManager)FindObjectOfType(typeof(PoolManager));
			}
			return _instance;
		}
	}
	
	[Serializable]
	public class GOPool {
		public BKId id;
		public string resourcesPath;
		public eArea area;
	}
	public List<GOPool> Pools;	// pools of instantiated objects
	[HideInInspector]
	public GameObject root;
	public int defaultSize = 10;
	[SerializeField]
	public List<GameObject> inactivePool = new List<GameObject>();
	Dictionary<BKId, List<GameObject>> poolDict = new Dictionary<BKId, List<GameObject>>();
	Dictionary<BKId, List<GOPool>> objectsDict = new Dictionary<BKId, List<GOPool>>();	// to be created instances
	// Datatbase that stores some info for each id (egg. persistance)
	[Serializable] public class BKObjectInfo {
		public BKId id;
		public float halfSize;
		public bool isPersist;
	}
	[SerializeField]
	public List<BKObjectInfo> BKObjectDataEditor = new List<BKObjectInfo>();	// editor window filling
	public Dictionary<BKId, BKObjectInfo> BKObjectData = new Dictionary<BKId, BKObjectInfo>();						// dictionary for fast access
	
	void Awake () {
		// A list exists for every id below BK_ID_SIZE, so a lookup by any valid id succeeds even
		// when nothing is pooled for it.
		for (int i=0; i<(int)BKId.BK_ID_SIZE; ++i) {
			poolDict.Add((BKId)i, new List<GameObject>());
			objectsDict.Add((BKId)i, new List<GOPool>());
		}
		for (int i=0; i<inactivePool.Count; ++i) {
			BKObject bkObject = inactivePool[i].GetComponent<BKObject>();
			poolDict[bkObject.bkId].Add(bkObject.gameObject);
		}
		inactivePool.Clear();
		
		for (int i=0; i<BKObjectDataEditor.Count; ++i) {
			BKObjectInfo data = BKObjectDataEditor[i];
			// A later entry with the same id overwrites an earlier one.
			BKObjectData[data.id] = data;
		}
		BKObjectDataEditor.Clear();
		
		for (int i=0; i<Pools.Count; ++i) {
			GOPool pool = Pools[i];
			// An id may have several prefab variants; createInstanceSpawn picks one of them at
			// random.
			objectsDict[pool.id].Add(pool);
		}
		Pools.Clear();
		
		foreach (KeyValuePair<BKId, List<GameObject>> kpv in poolDict) {
			// Shuffling varies which idle instance the first-free scan in spawn returns.
			kpv.Value.Shuffle();
		}
	}
	
	
	public void clearPools () {
		root = GameObject.Find("Pool");
		if (root) {
			DestroyImmediate(root);
		}
		GameObject root2 = GameObject.Find("newInstancesPool");
		if (root2) DestroyImmediate(root2);
		root = new GameObject();
		root.transform.position = Vector3.zero;
		root.name = "Pool";
		
		
		inactivePool.Clear();
		poolDict.Clear();
		
		BKObjectDataEditor.Clear();
		BKObjectData.Clear();
	}

	public BKObject spawnObject(BKId id, Vector3 pos, bool addToSpawnManager = true) {
		GameObject go = spawn(id);
		BKObject bkObject = go.GetComponent<BKObject>();
		bkObject.reset();		// all spawns automaticlly start reset
		go.transform.position = pos;
		if(addToSpawnManager)
			SpawnManager.Instance.addActiveList(bkObject);
		bkObject.onInit();	// call init on new object
		return bkObject;
	}

	//This is used in players spawns to avoid spawn more than one per game object
	public BKObject spawnObjectUsingOffset(BKId id, Vector3 pos, ref List<BKObject> activeList) {
		GameObject go = spawn(id);
		BKObject bkObject = go.GetComponent<BKObject>();
		bkObject.reset();		// all spawns automaticlly start reset
		// Adds pos to the instance's current position rather than replacing it, and registers the
		// object in the caller's list instead of SpawnManager.
		go.transform.position += pos;
		activeList.Add(bkObject);
		bkObject.onInit();	// call init on new object
		return bkObject;
	}
	
	GameObject spawn(BKId id) {
		List<GameObject> gLIst = poolDict[id];
		// The first instance not in use wins; a full scan with none free falls through to creating
		// a new one.
		for (int i=0; i<gLIst.Count; ++i) {
			GameObject obj = gLIst[i];
			BKObject bkObject = obj.GetComponent<BKObject>();
			if (bkObject.inUse) {
				continue;
			}
			else {
				obj.SetActive(true);
				bkObject.inUse = true;
				return obj;
			}
		}
		return createInstance(id);
	}

	public GameObject spawnPlatform(BKId id, eArea area) {
		List<GameObject> go_list = poolDict[id];
		for (int i=0; i<go_list.Count; ++i) {
			Platform platform = go_list[i].GetComponent<Platform>();
			// Breakable platforms match any area; other platforms must match the requested area.
			if (platform.area == area || platform.bkId == BKId.PLATFORM_BREAKABLE || platform.bkId == BKId.PLATFORM_BREAKABLE_FLOOR) {
				if (!platform.inUse) {	
					GameObject go = go_list[i];
					go.SetActive(true);
					platform.inUse = true;
					return go;
				}
			}
		}
		return createPlatformInstance(id, area);		
	}
	
	public void store(GameObject go) {
		BKObject bkObject = go.GetComponent<BKObject>();
		go.SetActive(false);
		bkObject.inUse = false;
	}
	
	GameObject createInstance(BKId id) {
		List<GOPool> toCreate = objectsDict[id];
		return createInstanceSpawn(id, toCreate);
	}

	List<GOPool> tempPlatformList = new List<GOPool>();
	GameObject createPlatformInstance(BKId id, eArea area) {
		List<GOPool> toCreate = objectsDict[id];
		// Breakable ids draw from all their variants; other ids draw only from variants of the
		// requested area, collected into the reused tempPlatformList.
		if (id == BKId.PLATFORM_BREAKABLE || id == BKId.PLATFORM_BREAKABLE_FLOOR) {
			return createInstanceSpawn(id, toCreate);
		}
		int count = toCreate.Count;
		tempPlatformList.Clear();
		for (int i = 0; i < count; i++) {
			if(toCreate[i].area == area)
				tempPlatformList.Add(toCreate[i]);
		}
		return createInstanceSpawn(id, tempPlatformList);
	}

	GameObject createInstanceSpawn(BKId id, List<GOPool> optionsToSpawn) {
		int count = optionsToSpawn.Count;
		GOPool gop = null;
		// With no variant to choose from, an error is logged and null is returned.
		if (count > 0) 	gop = optionsToSpawn[UnityEngine.Random.Range(0, count)];
		else { Debug.LogError("no elements to create in the list for id: " + id.ToString()); return null; }
		
		GameObject prefab = (GameObject)Resources.Load(gop.resourcesPath);
		GameObject newGO = GameObject.Instantiate(prefab) as GameObject;
		BKObject bkObject = newGO.GetComponent<BKObject>();
		newGO.SetActive(true);
		bkObject.inUse = true;
		// The new object is keyed by its own bkId and marked inUse, so spawn will not hand it out
		// again until it is stored.
		poolDict[bkObject.bkId].Add(newGO);		// prevent future lack of objects for this pool
		return newGO;
	}

	/// <summary>
	/// For an unknown id the ref arguments are left unchanged, so the caller's initial values
	/// stand, and a warning is logged.
	/// </summary>
	public void getHalfSizeAndPersistance(BKId id, ref float halfSize, ref bool isPersist) {
		if(BKObjectData.ContainsKey(id)){
			BKObjectInfo info = BKObjectData[id];
			halfSize = info.halfSize;
			isPersist = info.isPersist;
		} else {
			Debug.LogWarning("BK object data not found for bkid: " + id.ToString());
		}
	}

}	// PoolManager
