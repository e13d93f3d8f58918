/*
 * Recycles particle effect objects by BKParticleId: a list per id holds idle instances, activePool
 * tracks those handed out, and spawn, store and the reset handlers move objects between them.
 * Awake must run first, as it sorts the inspector-filled inactivePool and Pools into the lookup
 * dictionaries and then clears them. When an id has no idle object, its prefab is loaded from the
 * Resources path registered for that id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ParticlePoolManager : MonoBehaviour {

	static ParticlePoolManager _instance;
	public static ParticlePoolManager Instance {
		get {
			if(_instance == null)
			{
				_instance = (ParticlePoolManager)FindObjectOfType(typeof(ParticlePoolManager));
			}
			return _instance;
		}
	}
	
	[Serializable]
	public class GOPool {
		public BKParticleId id;
		public string resourcesPath;
	}
	public List<GOPool> Pools;
	[HideInInspector]
	public GameObject root;
	public int defaultSize = 10;
	[SerializeField]
	public List<GameObject> inactivePool = new List<GameObject>();
	[HideInInspector]
	public List<GameObject> activePool = new List<GameObject>();
	Dictionary<BKParticleId, List<GameObject>> poolDict = new Dictionary<BKParticleId, List<GameObject>>();
	Dictionary<BKParticleId, string> resourcesPathDict = new Dictionary<BKParticleId, string>();
	
	void Awake () {
		// Creates one list for each id value from 0 to 38, so spawn and store find a list for any
		// of them.
		for (int i=0; i<39; ++i) {
			poolDict.Add((BKParticleId)i, new List<GameObject>());
		}
		for (int i=0; i<inactivePool.Count; ++i) {
			BKParticle bkParticle = inactivePool[i].GetComponent<BKParticle>();
			poolDict[bkParticle.bkParticleId].Add(bkParticle.gameObject);
		}
		inactivePool.Clear();
		
		for (int i=0; i<Pools.Count; ++i) {
			GOPool pool = Pools[i];
			resourcesPathDict[pool.id] = pool.resourcesPath;
		}
		Pools.Clear();
		
		activePool.Clear();
	}
	
	protected void OnEnable() {
		GameLogic.onGameReset += poolReset;
	}
	
	protected void OnDisable() {
		GameLogic.onGameReset -= poolReset;
	}
	
	public void clearPools () {
		
		root = GameObject.Find("ParticlePool");
		if (root) {
			DestroyImmediate(root);
		}
		root = new GameObject();
		root.transform.position = Vector3.zero;
		root.name = "ParticlePool";
		
		inactivePool.Clear();
		poolDict.Clear();
		
		resourcesPathDict.Clear();
	}
	
	public GameObject spawn(BKParticleId id) {
		List<GameObject> gLIst = poolDict[id];
		if (gLIst.Count > 0){
			// Takes the most recently stored instance, so reuse is last in, first out.
			GameObject obj = gLIst[gLIst.Count - 1];
			gLIst.Remove(obj);
			activePool.Add(obj);
			obj.SetActive(true);
			return obj;
		}
		return createInstance(id);
	}
	
	public void store(GameObject go) {
		go.SetActive(false);
		BKParticle bkParticle = go.GetComponent<BKParticle>();
		activePool.Remove (go);
		poolDict[bkParticle.bkParticleId].Add (go);
		go.transform.parent = root.transform;
	}
	
	GameObject createInstance(BKParticleId id) {
		// New instances are tracked as active and only join their id list when stored or reset.
		GameObject prefab = (GameObject)Resources.Load(resourcesPathDict[id]);
		GameObject newGO = GameObject.Instantiate(prefab) as GameObject;
		activePool.Add (newGO);
		return newGO;
	}

	void poolReset (bool fullreset) {
		// Runs on every game reset, returning each tracked object that has a BKParticle to its
		// list under root; the list is then cleared, so entries without BKParticle are no longer
		// tracked.
		for (int i = activePool.Count - 1; i >= 0; i--) {
			if(activePool[i] == null)
			{
				Debug.LogError("ParticlePoolManager:poolReset() error. Found a null reference in idx = " + i);
				continue;
			}
			GameObject go = activePool[i];

			BKParticle bkParticle = go.GetComponent<BKParticle>();
			if (bkParticle != null) {
				go.SetActive(false);
				poolDict[bkParticle.bkParticleId].Add(go);
				go.transform.parent = root.transform;
			}

		}
		activePool.Clear();

	}

	public void removeBubbles () {
		// Walks backwards so that removing the current entry does not shift entries not yet
		// visited; only the two bubble ids are returned.
		for (int i = activePool.Count - 1; i >= 0; --i) {
			if(activePool[i] == null)
			{
				Debug.LogError("ParticlePoolManager:removeBubbles() error. Found a null reference in idx = " + i);
				continue;
			}
			GameObject go = activePool[i];	
			BKParticle bkParticle = go.GetComponent<BKParticle>();
			if (bkParticle != null && (bkParticle.bkParticleId == BKParticleId.Bubbles || bkParticle.bkParticleId == BKParticleId.Bubbles2)) {
				go.SetActive(false);
				activePool.Remove (go);
				poolDict[bkParticle.bkParticleId].Add(go);
				go.transform.parent = root.transform;
			}
		}
	}

}
