/*
 * Attached to a moving sphere trigger, it throws enemy dots it touches into the "CatapultedEnemy"
 * state. It hands that state the sphere's centre, radius, push force and kill setting. The trigger
 * methods feed OnHitDot on both first contact and continued overlap, so a dot still inside is
 * pushed again every physics step. The velocity field is set from outside and decides whether the
 * dot gets pulled to the rim and given extra speed. When useTimeOut is set, the object destroys
 * itself once timeLeft runs out.
 */
using UnityEngine;

public class CatapultCollider : MonoBehaviour
{
	public float timeLeft;
	public bool useTimeOut;
	public bool inheritVelocityOnCollision;
	public bool killOnImpact = true;
	
	[HideInInspector]
	public Vector3 velocity;
	
	public float pushForce = 40f;
	public float inheritedForceFactor = 0.5f;
	public bool disableRadiusPenetration;
	
	private SphereCollider _collider;
	
	void Start()
	{
		this._collider = this.GetComponent< SphereCollider >();
	}

	void Update()
	{
		if( this.useTimeOut )
		{
			this.timeLeft -= TimeManager.deltaTime;
			if( this.timeLeft <= 0f )
			{
				Destroy( this.gameObject );
			}
		}
	}
	
	void OnTriggerEnter( Collider other )
	{
		if( !this.enabled )
		{
			return;
		}
	
		if( other.gameObject.CompareTag("enemyDotCollider") )
		{
			this.OnHitDot( other );
		}
	}
	
	void OnTriggerStay( Collider other )
	{
		if( !this.enabled )
		{
			return;
		}
	
		if( other.gameObject.CompareTag("enemyDotCollider") )
		{
			this.OnHitDot( other );
		}
	}
	
	protected void OnHitDot( Collider other )
	{
		// The trigger collider is expected on a child, with EnemyDotAI on its parent object.
		EnemyDotAI ai = other.gameObject.transform.parent.gameObject.GetComponent< EnemyDotAI >();
		// No push happens while the game is paused, while a boss is alive, or for dots that are
		// inactive, outside the arena or flagged to skip collisions.
		if( ai.skipCollisionResolution || !ai.gameObject.activeInHierarchy || PauseManager.instance.isPaused || ai.state == EnemyDotCommon.State.NotInArena || BossSpawnHandler.BOSS_COUNT > 0 )
		{
			return;
		}

		Fabric.EventManager.Instance.PostEvent( "common/dot/dot_hit_costume", Fabric.EventAction.PlaySound, this.gameObject );
		
		Vector3 sourcePos = this.gameObject.transform.position;
		sourcePos.z = 0f;
		Vector3 targetPos = ai.gameObject.transform.position;
		
		CatapultedEnemy enemyAI = ai.gameObject.GetComponent<CatapultedEnemy>();
		// These fields are set before the state change, so CatapultedEnemy can read them when it
		// is entered.
		enemyAI.sourceRadius = this._collider.radius;
		enemyAI.sourceOfForce = sourcePos;
		enemyAI.speed = this.pushForce;
		enemyAI.killOnImpact = this.killOnImpact;
		ai.ChangeToState( "CatapultedEnemy" );
		
		Vector3 dirToSet = targetPos - sourcePos;
		// A positive value means the dot lies in front of the source's direction of travel.
		float dot = Vector3.Dot( this.velocity, dirToSet);
		
		// Places the dot exactly on the sphere's rim along the line from the centre. For example,
		// with radius 2 and a dot at distance 0.5, the dot is moved out to distance 2.
		if( this.disableRadiusPenetration && dot > 0f )
		{
			dirToSet.Normalize();
			dirToSet *= this._collider.radius;
			
			targetPos = sourcePos + dirToSet;
			ai.transform.position = targetPos;
		}
		
		if( this.inheritVelocityOnCollision && dot > 0f )
		{
			// The bonus scales with the frame time. For example, a velocity magnitude of 10, a
			// factor of 0.5 and a frame time of 0.02 add 0.1 to the push speed.
			float inheritedPush = this.velocity.magnitude * this.inheritedForceFactor * TimeManager.deltaTime;
			
			enemyAI.speed += inheritedPush;
		}
	}
}
