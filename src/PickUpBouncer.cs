/*
 * When this trigger touches an object whose root is tagged pickUp, it mirrors the owning pickup's
 * travel direction across the line joining the two roots, so touching pickups bounce apart.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class PickUpBouncer : MonoBehaviour
{
	private GameObject _root;

	private CapMovementController _controller;

	private void Deflect(GameObject otherRoot)
	{
		Vector3 position = this._root.transform.position;
		Vector3 otherPosition = otherRoot.transform.position;
		Vector3 direction = this._controller.direction;
		Vector3 normal = position - otherPosition;
		// If both roots share a position the normal becomes zero, and Reflect then leaves the
		// direction unchanged.
		normal.Normalize();
		this._controller.direction = Vector3.Reflect(direction, normal);
	}

	private void OnHitObj(Collider other)
	{
		GameObject root = other.gameObject.transform.root.gameObject;
		if (root.CompareTag("pickUp"))
		{
			this.Deflect(root);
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
