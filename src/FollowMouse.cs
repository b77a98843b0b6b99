/*
 * Each frame places the object at the mouse pointer's world position on the z = 0 plane.
 */
using UnityEngine;

public class FollowMouse : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		Vector3 mousePosition = Input.mousePosition;
		mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
		mousePosition.z = 0f;
		base.gameObject.transform.position = mousePosition;
	}
}
