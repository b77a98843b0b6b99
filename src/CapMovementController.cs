using UnityEngine;

/// <summary>
/// Holds the heading that its object drifts along and keeps that heading inside the arena.
/// The owner (PickUp, BrimstoneRoller) moves the object along direction at its own speed in
/// Update; after that, in LateUpdate, a heading that carries the object out past an edge of the
/// "worldBounds" WorldBoundary is reflected off that edge, so the object bounces back in.
/// An object with no heading gets a random one in the play plane.
/// </summary>
public class CapMovementController : MonoBehaviour
{
	public Vector3 direction = Vector3.zero;

	private WorldBoundary _boundary;

	void Awake()
	{
		if (direction.sqrMagnitude <= float.Epsilon)
		{
			float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
			direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f);
		}
	}

	void Start()
	{
		GameObject bounds = GameObject.FindGameObjectWithTag("worldBounds");
		if (bounds != null)
		{
			_boundary = bounds.GetComponent<WorldBoundary>();
		}
	}

	void LateUpdate()
	{
		if (_boundary == null)
		{
			return;
		}

		Vector3 pos = transform.position;
		if ((pos.x < _boundary.Left && direction.x < 0f) || (pos.x > _boundary.Right && direction.x > 0f))
		{
			direction.x = -direction.x;
		}
		if ((pos.y < _boundary.Bottom && direction.y < 0f) || (pos.y > _boundary.Top && direction.y > 0f))
		{
			direction.y = -direction.y;
		}
	}
}
