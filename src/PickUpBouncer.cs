using System;
using UnityEngine;

/// <summary>
/// Bounces this pick-up off other pick-ups by reflecting its own heading. The other pick-up's
/// heading is left unchanged.
/// </summary>
[RequireComponent(typeof(SphereCollider))]
public class PickUpBouncer : MonoBehaviour
{
	private GameObject _root;

	private CapMovementController _controller;

	public PickUpBouncer()
	{
	}

	private void Deflect(GameObject otherRoot)
	{
		Vector3 vector3 = this._root.transform.position;
		Vector3 vector31 = otherRoot.transform.position;
		CapMovementController component = otherRoot.GetComponent<CapMovementController>();
		Vector3 direction = this._controller.direction;
		// The normal points from the other pick-up to this one, which turns this pick-up away from
		// it.
		Vector3 vector32 = vector3 - vector31;
		vector32.Normalize();
		Vector3 vector33 = Vector3.Reflect(direction, vector32);
		this._controller.direction = vector33;
	}

	private void OnHitObj(Collider other)
	{
		// Roots are compared so that colliders on child objects still count as the tagged pick-up.
		GameObject gameObject = other.gameObject.transform.root.gameObject;
		if (gameObject.CompareTag("pickUp"))
		{
			this.Deflect(gameObject);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		this.OnHitObj(other);
	}

	private void Start()
	{
		this._root = base.transform.root.gameObject;
		this._controller = this._root.GetComponent<CapMovementController>();
	}
}
