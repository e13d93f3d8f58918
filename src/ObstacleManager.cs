/*
 * Gathers every direct child into obstacles and deactivates it; init clears the list first, so
 * calling it again does not duplicate entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleManager : MonoBehaviour {

	public eArea area = eArea.CAVE;
	public List<GameObject> obstacles = new List<GameObject>();

	void Start () {
		init ();
	}
	
	void Update () {
	
	}

	public void init () {
		obstacles.Clear ();
		foreach (Transform trans in transform) {
			trans.gameObject.SetActive(false);
			obstacles.Add (trans.gameObject);
		}
	}

}
