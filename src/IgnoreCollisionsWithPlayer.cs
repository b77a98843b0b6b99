using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Ignore Collisions With Player")]
[RequireComponent(typeof(Collider))]
public class IgnoreCollisionsWithPlayer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// This assumes an object tagged Player with a collider exists when Start runs; collisions
		// are ignored only between these two colliders.
		GameObject player = GameObject.FindGameObjectWithTag("Player");	
		Physics.IgnoreCollision(gameObject.collider, player.collider);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
