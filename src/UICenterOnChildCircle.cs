using UnityEngine;

/// <summary>
/// Centres the circular main menu on one of its items. The items are the active children of this
/// object, set out on a ring around it; the ring turns about its local up axis, and the centred
/// item is the one at the front, nearest the camera (-z). CenterTo turns the ring smoothly, in
/// real time, until the target is at the front; centeredObject changes at once, as with NGUI's
/// UICenterOnChild. On enable the item already nearest the front is centred.
/// </summary>
public class UICenterOnChildCircle : MonoBehaviour
{
	private const float springStrength = 8f;

	private GameObject _centeredObject;
	private float _targetAngle;
	private bool _turning;
	private float _lastRealTime;

	public GameObject centeredObject
	{
		get { return _centeredObject; }
	}

	public void CenterTo(Transform target)
	{
		Transform item = ItemHolding(target);
		if (item == null)
		{
			return;
		}

		// The item's angle round the ring, 0 at the front; turning the ring by it brings the
		// item to the front.
		Vector3 lp = item.localPosition;
		_targetAngle = Mathf.Atan2(lp.x, -lp.z) * Mathf.Rad2Deg;
		_turning = true;
		_centeredObject = item.gameObject;
	}

	void OnEnable()
	{
		_lastRealTime = Time.realtimeSinceStartup;
		Recenter();
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = now - _lastRealTime;
		_lastRealTime = now;

		// Items may be added after enable (scene building).
		if (_centeredObject == null)
		{
			Recenter();
		}

		if (!_turning)
		{
			return;
		}

		Vector3 angles = transform.localEulerAngles;
		float angle = Mathf.LerpAngle(angles.y, _targetAngle, 1f - Mathf.Exp(-springStrength * delta));
		if (Mathf.Abs(Mathf.DeltaAngle(angle, _targetAngle)) < 0.01f)
		{
			angle = _targetAngle;
			_turning = false;
		}
		angles.y = angle;
		transform.localEulerAngles = angles;
	}

	/// <summary>
	/// Centres the active item nearest the camera.
	/// </summary>
	private void Recenter()
	{
		Transform nearest = null;
		float nearestZ = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy)
			{
				continue;
			}
			float z = child.position.z - transform.position.z;
			if (z < nearestZ)
			{
				nearestZ = z;
				nearest = child;
			}
		}
		if (nearest != null)
		{
			CenterTo(nearest);
		}
	}

	/// <summary>
	/// The direct child that is, or holds, target; null when target is not on the ring.
	/// </summary>
	private Transform ItemHolding(Transform target)
	{
		Transform t = target;
		while (t != null && t.parent != transform)
		{
			t = t.parent;
		}
		return t;
	}
}
