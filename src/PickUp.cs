/*
 * Base for collectable pickups. Each frame it moves the object along the direction held by its
 * CapMovementController, then checks for overlap with the player in the xy plane. On contact with
 * a living player it broadcasts the hit and collection messages and runs the subclass's DoAction.
 * Unless destroyOnPlayerContact is off, it then destroys itself and lowers PickUpManager's live
 * count. Subclasses that override Start or Update must call the base versions.
 */
using System;
using UnityEngine;

public class PickUp : MonoBehaviour
{
	public float speed = 1f;

	public int tier = 1;

	public GameType gameModeUnlockedIn;

	public WeaponCounterType pickUpType;

	public bool destroyOnPlayerContact = true;

	protected PlayerControl player;

	private CapMovementController _capMovementController;

	private float _pushForce;

	public Vector3 Direction
	{
		get
		{
			return this._capMovementController.direction;
		}
		set
		{
			this._capMovementController.direction = value;
		}
	}

	public virtual void Start()
	{
		this._capMovementController = base.gameObject.GetComponent<CapMovementController>();
		this.player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		Messenger<GameObject>.Invoke("pickUp_created", base.gameObject);
	}

	private void DoCollisionUpdate()
	{
		// The radius is taken in world space from the collider bounds, so object scale is
		// included; distances are compared squared to skip a square root.
		float radius = base.gameObject.GetComponent<SphereCollider>().bounds.extents.x;
		float playerRadius = this.player.playerRadius;
		Vector3 position = base.gameObject.transform.position;
		Vector3 playerPosition = this.player.gameObject.transform.position;
		playerPosition.z = 0f;
		position.z = 0f;
		Vector3 offset = playerPosition - position;
		float sqrMagnitude = offset.sqrMagnitude;
		float hitDistance = playerRadius + radius;
		if (sqrMagnitude <= hitDistance * hitDistance && this.player.IsAlive())
		{
			Messenger<WeaponCounterType>.Invoke("pickUpHit", this.pickUpType);
			Messenger<GameObject>.Invoke("pickUp_collected", base.gameObject);
			this.DoAction();
			if (this.destroyOnPlayerContact)
			{
				this.Pop();
			}
		}
	}

	public virtual void DoAction()
	{
	}

	protected virtual void DoMovementUpdate()
	{
		Vector3 direction = this.Direction;
		Vector3 position = base.gameObject.transform.position;
		// Push force adds to the base speed and decays by 3% per frame whatever the frame time: a
		// push of 10 is 9.7 after one frame.
		position = position + (direction * (this.speed + this._pushForce) * TimeManager.deltaTime);
		base.gameObject.transform.position = position;
		this._pushForce = this._pushForce * 0.97f;
	}

	public void Push(Vector3 pushDirection, float amount)
	{
		this.Direction = pushDirection;
		this._pushForce = amount;
	}

	public virtual void Pop()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		// Keeps the static count in step so PickUpManager's Update spawns a replacement.
		PickUpManager.CURRENT_PICKUP_COUNT--;
	}

	public virtual void Update()
	{
		this.DoMovementUpdate();
		this.DoCollisionUpdate();
	}
}
