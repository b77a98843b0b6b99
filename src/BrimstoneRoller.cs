/*
 * Drives a rolling ball hazard that travels in a straight line, bounces off the player and off
 * other balls, and dies after a fixed lifetime. Update spins the ball mesh to match its travel,
 * moves it and counts down its life. When the life runs out, a chain of iTween callbacks runs in
 * order: the trail shrinks, then the body shrinks (TimeOut), then the speed cap falls
 * (OnFinishedShrinking), and finally the death effect spawns (OnFinishedStopping, then
 * SpawnDeathAnimation). Speed is always read through GetSpeed, so lowering maxSpeed slows the ball
 * even when speed is higher.
 */
using UnityEngine;

[RequireComponent(typeof(CapMovementController))]
public class BrimstoneRoller : MonoBehaviour
{
	public UnityEngine.GameObject deathPrefab;
	public ParticleSystem trail;
	public GameObject ball;
	public float speed = 1f;
	public float maxSpeed = 6f;
	public float timeToLive = 5f;
	/// <summary>
	/// Grace period after spawning during which triggers are ignored, so a new ball does not react
	/// at once to whatever it overlaps.
	/// </summary>
	public float timeTilCollisionActive = 0.25f;
	
	private CapMovementController controller;
	private float rotCount;
	
	private bool hit;
	
	private PlayerControl playerController;
	
	private bool dying;

	void Start()
	{
		this.playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		this.hit = false;
		this.controller = this.gameObject.GetComponent<CapMovementController>();
	}

	void Update()
	{
		this.timeTilCollisionActive -= TimeManager.deltaTime;
		float speed = this.GetSpeed();
		// With a zero or negative time scale, the spin is frozen.
		if( TimeManager.timeScale <= 0f )
		{
			speed = 0f;
		}
	
		Vector3 dir = this.controller.direction;
		dir.z = 0f;
		Vector3 normal = new Vector3( 0f, 0f, 1f );
		// The axis lies in the play plane, at right angles to the travel direction, so the ball
		// turns as if rolling along that direction.
		Vector3 crossProduct = Vector3.Cross( dir, normal);
		// This value is used as degrees per frame. For example, speed 1 and a half-width of 0.5
		// give a turn of 2 degrees each frame, so a bigger ball spins more slowly at the same
		// speed.
		float ratio = speed / this.gameObject.collider.bounds.extents.x;
		
		Quaternion ax = Quaternion.AngleAxis( ratio, crossProduct);
		Vector3 angles = ax.eulerAngles;
		
		this.ball.transform.Rotate( angles, Space.World );
		
		this.DoMovementUpdate();
		this.TimeOut();
	}
	
	public void CleanUp()
	{
		Destroy( this.gameObject );
	}
	
	void TimeOut()
	{
		this.timeToLive -= TimeManager.deltaTime;
		// The dying flag lets the shrink sequence start only once, even though timeToLive keeps
		// falling.
		if( this.timeToLive <= 0f && !this.dying  )
		{
			this.dying = true;
			// The body shrink waits one second, while the trail tweens below start at once and run
			// for one second. The body therefore shrinks only after the trail has finished.
			iTween.ScaleTo( this.gameObject, 
							iTween.Hash( "scale", Vector3.one * 0.45f, 
										"time", 1, 
										"oncomplete", "OnFinishedShrinking",
										"oncompletetarget", this.gameObject,
										"delay", 1,
										"easetype", iTween.EaseType.linear ) );
			iTween.ValueTo( this.gameObject, 
							iTween.Hash( "from", this.trail.startSize,
										"to", this.trail.startSize * 0.45f,
										"onupdate", "UpdateParticleSize",
										"onupdatetarget", this.gameObject,
										"time", 1) );
										
			// The target is the current emission rate divided by 0.45. For example, a rate of 10
			// moves toward about 22.2.
			iTween.ValueTo( this.gameObject, 
							iTween.Hash( "from", this.trail.emissionRate,
										"to", this.trail.emissionRate / 0.45f,
										"onupdate", "UpdateParticleRate",
										"onupdatetarget", this.gameObject,
										"time", 1) );
			iTween.ValueTo( this.gameObject, 
							iTween.Hash( "from", this.trail.startLifetime,
										"to", this.trail.startLifetime * 0.45f,
										"onupdate", "UpdateParticleLife",
										"onupdatetarget", this.gameObject,
										"time", 1) );
		}
	}
	
	void SpawnDeathAnimation()
	{
		Vector3 origin = this.gameObject.transform.position;
		Vector3 dir = this.controller.direction;
		dir.z = 0f;
		// Gives the heading as an angle in degrees around Z, so the death effect faces the way the
		// ball was moving.
		float angle = Mathf.Atan2( dir.y, dir.x) * Mathf.Rad2Deg;
		
		Quaternion rot = Quaternion.AngleAxis( angle, Vector3.forward );
		
		GameObject temp = GameObject.Instantiate( this.deathPrefab ) as GameObject;
		// The effect keeps the depth set in its prefab and takes only X and Y from the ball.
		origin.z = temp.transform.position.z;
		
		temp.transform.position = origin;
		temp.transform.rotation = rot;
		
		Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
		
		Destroy( this.gameObject );
	}
	
	void UpdateParticleLife( float val )
	{
		this.trail.startLifetime = val;
	}
	
	void UpdateParticleRate( float val )
	{
		this.trail.emissionRate = val;
	}
	
	void UpdateParticleSize( float val )
	{
		this.trail.startSize = val;
	}

	void UpdateMaxSpeed( float val )
	{
		this.maxSpeed = val;
	}
	
	/// <summary>
	/// Runs when the body shrink ends. It lowers the speed cap to 1 over 0.74 seconds, and GetSpeed
	/// then slows the ball down before it dies.
	/// </summary>
	void OnFinishedShrinking()
	{
		iTween.ValueTo( this.gameObject, 
						iTween.Hash( "from", this.maxSpeed,
									"to", 1,
									"onupdate", "UpdateMaxSpeed",
									"onupdatetarget", this.gameObject,
									"time", 0.74f,
									"oncomplete", "OnFinishedStopping",
									"oncompletetarget", this.gameObject) );
	}
	void OnFinishedStopping()
	{
		this.SpawnDeathAnimation();
	}
	
	void OnTriggerEnter( Collider other )
	{
		if( this.timeTilCollisionActive > 0f )
		{
			return;
		}
	
		if( other.gameObject.CompareTag ("Player") )
		{
			if( !this.hit )
			{
				this.hit = true;
			}
			
			// Sends the ball straight away from the player's centre, at the player's current
			// speed, still capped by maxSpeed.
			Vector3 playerPos = other.gameObject.transform.position;
			Vector3 ballPos = this.gameObject.transform.position;
			
			Vector3 newDir = ballPos - playerPos;
			newDir.Normalize();
			
			this.speed = this.playerController.playerSpeed;
			this.controller.direction = newDir;

			Messenger<GameObject>.Invoke( "playerHitBrimstone", this.gameObject );
			Fabric.EventManager.Instance.PostEvent( "weapon/brimstone_hit_player", Fabric.EventAction.PlaySound, this.gameObject );
		}
		
		if( other.gameObject.CompareTag( "brimstone" ) )
		{
			Vector3 otherPos = other.gameObject.transform.position;
			Vector3 ballPos = this.gameObject.transform.position;
			
			Vector3 newDir = ballPos - otherPos;
			newDir.Normalize();
			
			Vector3 oldDir = this.controller.direction;
			// Mirrors the old direction about the line between the two ball centres. Both balls
			// receive their own trigger, so each one bounces.
			Vector3 dirToGo = Vector3.Reflect( oldDir, newDir );
		
			this.controller.direction = dirToGo;
			
			Fabric.EventManager.Instance.PostEvent( "weapon/brimstone_hit_wall", Fabric.EventAction.PlaySound, this.gameObject );
		}
	}
	
	/// <summary>
	/// Returns whichever is smaller, speed or maxSpeed.
	/// </summary>
	protected float GetSpeed()
	{
		if( this.speed > this.maxSpeed )
		{
			return this.maxSpeed;
		}
		return this.speed;
	}
	
	protected void DoMovementUpdate()
	{
		Vector3 pos = this.gameObject.transform.position;
		
		float speed = this.GetSpeed();
		
		// Moves the ball in units per second along the controller's direction, using game time
		// instead of frame count.
		pos += this.controller.direction * speed * TimeManager.deltaTime;
		this.gameObject.transform.position = pos;
	}
	
	public static void CleanUpAllBrimstones()
	{
		// Every object tagged "brimstone" must carry a BrimstoneRoller, or this throws.
		GameObject[] stones = GameObject.FindGameObjectsWithTag("brimstone");
		foreach( GameObject stone in stones )
		{
			stone.GetComponent<BrimstoneRoller>().CleanUp();
		}
	}
}
