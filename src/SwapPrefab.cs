/*
 * On its first Update, replaces targetLiveObject with a prefab instance at the same position,
 * rotation and parent, then disables itself so the swap happens once.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss Deaths/Prefab Swapper")]
public class SwapPrefab : MonoBehaviour {
	public GameObject prefabToSwap;
	public GameObject targetLiveObject;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GameObject newObj = Instantiate(prefabToSwap, targetLiveObject.transform.position, targetLiveObject.transform.rotation)
			as GameObject;
		
		newObj.transform.parent = targetLiveObject.transform.parent;
		Destroy(targetLiveObject);
		enabled = false;
	}
}
