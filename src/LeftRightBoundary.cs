/*
 * Keeps this object's x position between two vertical lines set inward from the left and right
 * edges of the world boundary, applying the limit each LateUpdate and drawing those lines as blue
 * gizmos.
 */
using UnityEngine;

public class LeftRightBoundary : MonoBehaviour {

	public float leftBoundaryInset;
	public float rightBoundaryInset;
	
	private WorldBoundary _boundary;

	// Use this for initialization
	void Start () {
		_boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		
		// The boundary is looked up here rather than read from the cached field, since gizmos can
		// draw before Start has run.
		WorldBoundary worldBoundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		
		Vector3 v1 = new Vector3(worldBoundary.Left + leftBoundaryInset, worldBoundary.Top, 0);
		Vector3 v2 = new Vector3(worldBoundary.Left + leftBoundaryInset, worldBoundary.Bottom, 0);
		
		// show left boundary
		Gizmos.DrawLine(v1, v2);
		
		// show right boundary
		Vector3 v3 = new Vector3(worldBoundary.Right - rightBoundaryInset, worldBoundary.Top, 0);
		Vector3 v4 = new Vector3(worldBoundary.Right - rightBoundaryInset, worldBoundary.Bottom, 0);
		
		Gizmos.DrawLine(v3, v4);	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 pos = gameObject.transform.position;
		// Example: a Left of -10 with an inset of 1 gives a minimum x of -9; y and z stay
		// unchanged.
		if(pos.x < _boundary.Left + leftBoundaryInset) {
			pos.x = _boundary.Left + leftBoundaryInset;
		}
		
		if(pos.x > _boundary.Right - rightBoundaryInset) {
			pos.x = _boundary.Right - rightBoundaryInset;
		}
		
		gameObject.transform.position = pos;
	}
}
