/*
 * Pushes an enemy dot straight away from sourceOfForce in the XY plane. Its speed is set by how
 * far it starts from that source and then decays each frame. Once the speed drops to 2 it hands
 * the dot back to EnemyDotAI's default state, and touching a world boundary kills the dot when
 * killOnImpact is set.
 */
using UnityEngine;

public class CatapultedEnemy : EnemyBehavior {
	
	public float speed = 18f;
	public Vector3 catapultDirection;
	public Vector3 sourceOfForce;
	public bool killOnImpact = true;
	public float sourceRadius;
	
	EnemyDotAI enemyAI;
	
	Transform _dotTransform;
	
	// Use this for initialization
	public override void Start () {
	}
	
	void Awake() {
		_dotTransform = gameObject.transform;
	}
	
	void OnEnable(){		
		//as a given enemy gets further from the center, the effect of the speed gets less
		catapultDirection = (_dotTransform.position - sourceOfForce);
		catapultDirection.z = 0f;
		float distance = catapultDirection.magnitude;
		catapultDirection.Normalize();
		
		// Example: with sourceRadius 10 and a distance of 4 the factor is 0.6, so the default
		// speed 18 becomes 10.8. At or beyond the radius the factor is 0, and the clamp below
		// raises the speed to 2.
		float distanceFactor = Mathf.Clamp(1.0f - distance/sourceRadius, 0f, 1f);
		speed *= distanceFactor;
		speed = Mathf.Clamp( speed, 2, 18 );
	
		enemyAI = gameObject.GetComponent<EnemyDotAI>();
	}
	
	// Update is called once per frame
	void Update () {
		_dotTransform.position += catapultDirection * speed * TimeManager.deltaTime;
        speed *= TimeManager.instance.GetGeometricScalar( 0.98f );
        if(speed <= 2)
        {
            // An empty name returns EnemyDotAI to its default bouncing state, which disables this
            // component. A repeated call with the same name is ignored by ChangeToState.
            enemyAI.ChangeToState( string.Empty );
        }
		DetectSplat();
	}
	
	void DetectSplat() {
		Vector3 pos = _dotTransform.position;
		Vector3 scale = Vector3.one;
		bool didCollide = false;
		
		float radius = enemyAI.enemyRadius;
		WorldBoundary boundary = enemyAI.boundary;
		// Any edge crossed by the dot's radius counts as an impact; the four tests use the same
		// limits as EnemyDotAI.BounceMovement.
		if (pos.x - radius < boundary.Left){
			didCollide = true;
			scale.x = -1;
			pos.x = boundary.Left + radius;
		}

		if (pos.x + radius > boundary.Right) {
			didCollide = true;
			scale.x = -1;
			pos.x = boundary.Right - radius;
		}

		if (pos.y + radius > boundary.Top) {
			didCollide = true;
			scale.y = -1;
			pos.y = boundary.Top - radius;
		}

		if (pos.y - radius < boundary.Bottom) {
			didCollide = true;
			scale.y = -1;
			pos.y = boundary.Bottom + radius;
		}
		
		if(didCollide && killOnImpact) {
			Kill();
		}
	}
	
	void Kill() {
		enemyAI.collisionManager.KillEnemy(enemyAI);
	}
}
