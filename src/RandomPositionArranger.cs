using UnityEngine;
using System.Collections.Generic;

public class RandomPositionArranger : MonoBehaviour {
	public List<GameObject> targets;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Each target gets its own random point, so targets may land close together or overlap.
	/// </summary>
	void ArrangeObjects() {
		WorldBoundary wbound = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		
		// calculate where the objects is going to go
		foreach(GameObject obj in targets) {
			Vector3 randPos = wbound.GetRandomPositionInBoundary();
			obj.transform.position = randPos;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Runs on the first Update rather than in Start, then disables itself, so the arrangement
		// happens once per enable.
		ArrangeObjects();
		enabled = false;
	}
}
