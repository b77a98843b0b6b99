using UnityEngine;

/// <summary>
/// Enemy dot thrown by physics (boss explosions, the axe): the dot's Rigidbody carries it by its
/// velocity. With no physics solver, the dot bounces off the arena edges itself and slows by friction;
/// once slow it goes back to default behaviour.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class PhysicsDotBehavior : EnemyBehavior {

	/// <summary>
	/// Share of the speed kept per frame at 60 fps.
	/// </summary>
	public float friction = 0.97f;
	/// <summary>
	/// At or below this speed the dot stops being a physics dot.
	/// </summary>
	public float settleSpeed = 1f;

	EnemyDotAI enemyAI;
	Rigidbody _body;
	Transform _dotTransform;

	void Init() {
		if(_body == null) {
			_dotTransform = gameObject.transform;
			enemyAI = gameObject.GetComponent<EnemyDotAI>();
			_body = gameObject.rigidbody;
		}
	}

	void OnEnable() {
		Init();
		// Forces may have been added before the state change, so the velocity is kept.
		_body.isKinematic = false;
		// Walls are handled here while the body moves the dot.
		enemyAI.disableBounceMovement = true;
	}

	void OnDisable() {
		// Back to transform-driven movement: the body stops and wall bounces return to EnemyDotAI.
		if(_body != null && !_body.isKinematic) {
			_body.velocity = Vector3.zero;
			_body.angularVelocity = Vector3.zero;
		}
		if(_body != null) {
			_body.isKinematic = true;
		}
		if(enemyAI != null) {
			enemyAI.disableBounceMovement = false;
		}
	}

	// Update is called once per frame
	void Update () {
		Vector3 velocity = _body.velocity;
		velocity.z = 0f;
		velocity *= TimeManager.instance.GetGeometricScalar( friction );
		velocity = BounceOffWalls( velocity );
		_body.velocity = velocity;

		if(velocity.sqrMagnitude <= settleSpeed * settleSpeed) {
			enemyAI.ChangeToState( string.Empty );
		}
	}

	Vector3 BounceOffWalls( Vector3 velocity ) {
		Vector3 pos = _dotTransform.position;
		float radius = enemyAI.enemyRadius;
		WorldBoundary boundary = enemyAI.boundary;
		bool didCollide = false;

		// Each wall turns back only the speed heading into it.
		if (pos.x - radius < boundary.Left) {
			didCollide = true;
			pos.x = boundary.Left + radius;
			velocity.x = Mathf.Abs(velocity.x);
		}

		if (pos.x + radius > boundary.Right) {
			didCollide = true;
			pos.x = boundary.Right - radius;
			velocity.x = -Mathf.Abs(velocity.x);
		}

		if (pos.y + radius > boundary.Top) {
			didCollide = true;
			pos.y = boundary.Top - radius;
			velocity.y = -Mathf.Abs(velocity.y);
		}

		if (pos.y - radius < boundary.Bottom) {
			didCollide = true;
			pos.y = boundary.Bottom + radius;
			velocity.y = Mathf.Abs(velocity.y);
		}

		if(didCollide) {
			_dotTransform.position = pos;
		}
		return velocity;
	}

	/// <summary>
	/// Pushes the dot away from position, at full force there and fading to none at radius.
	/// </summary>
	public void AddExplosionForce(float force, Vector3 position, float radius) {
		Init();
		Vector3 away = _dotTransform.position - position;
		away.z = 0f;
		float distance = away.magnitude;
		if(distance >= radius) {
			return;
		}
		// A dot right on the blast is sent off in a random flat direction.
		if(distance <= float.Epsilon) {
			away = Random.onUnitSphere;
			away.z = 0f;
		}
		float falloff = 1f - distance / radius;
		AddVelocity( away.normalized * force * falloff );
	}

	/// <summary>
	/// Adds a push on top of the dot's current motion (unit mass, so a push is a velocity change).
	/// </summary>
	public void SetInitialForce(Vector3 force) {
		AddVelocity( force );
	}

	/// <summary>
	/// The dot takes on source's motion.
	/// </summary>
	public void TransferEnergy(Rigidbody source) {
		Init();
		Vector3 velocity = source.velocity;
		velocity.z = 0f;
		_body.isKinematic = false;
		_body.velocity = velocity;
	}

	void AddVelocity( Vector3 change ) {
		Init();
		change.z = 0f;
		// The body must move by its velocity, even if the state change has not happened yet.
		_body.isKinematic = false;
		_body.velocity = _body.velocity + change;
	}
}
