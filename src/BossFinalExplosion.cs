/*
 * Spawns one explosion prefab at the target's position, stored in Start, and parents it under the
 * target's parent. The component disables itself after its first Update, so it spawns once.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss Deaths/Boss Final Explosion")]
public class BossFinalExplosion : MonoBehaviour {
	
	public GameObject explosionPrefab;
	public GameObject targetSpawnObject;
	
	// sub-vars
	private Vector3 pos;
	
	private Transform parentTrans;
	
	void Start () {
		pos = targetSpawnObject.transform.position;
		parentTrans = targetSpawnObject.transform.parent;
	}
	
	void Update () {
		GameObject res = Instantiate(explosionPrefab, pos, Quaternion.identity) as GameObject;
		res.transform.parent = parentTrans;
		
		this.enabled = false;
	}
}
