using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sticky (hungry) shield: follows the player and keeps the player invincible while it lasts. Dots
/// that touch the shield, or a dot already stuck to it, stick and pile up around it. When time runs
/// out the stuck dots are sucked into the middle (HungryDotSuck) and eaten.
/// </summary>
public class StickyShield : MonoBehaviour
{
	public float timeLeft = 10f;
	/// <summary>
	/// Reach of the shield itself; stuck dots reach further by their own radius.
	/// </summary>
	public float captureRadius = 1.5f;
	/// <summary>
	/// HungryDotSuck's pull takes 0.79 s after a 0.05 s delay.
	/// </summary>
	public float suckTime = 0.85f;

	/// <summary>
	/// Counts live shields; StickyShieldPickUp extends the live one instead of adding a second.
	/// </summary>
	public static int SHIELD_COUNT = 0;

	[HideInInspector]
	public GameObject player;

	private PlayerControl _playerControl;
	private KillCounter _counter;
	private List<EnemyDotAI> _captured = new List<EnemyDotAI>();
	private List<HungryDotSuck> _sucks = new List<HungryDotSuck>();
	private float _timeTilDeath;
	private float _suckTimeLeft;
	private bool _sucking;
	private bool _counted;
	private float _zOffset;

	void Start()
	{
		// Requires a KillCounter on the same object; it is credited with every dot eaten.
		this._counter = this.GetComponent<KillCounter>();
		this._playerControl = this.player.GetComponent<PlayerControl>();
		this._zOffset = this.gameObject.transform.position.z;
		this._timeTilDeath = this.timeLeft;

		StickyShield.SHIELD_COUNT++;
		this._counted = true;

		// The extra second of invincibility outlasts the shield.
		this._playerControl.MakeInvincible( this._timeTilDeath + 1f );
	}

	/// <summary>
	/// Refills the shield to its full duration rather than stacking, as AtomicShield does.
	/// </summary>
	public void ExtendTime()
	{
		// A shield already eating its dots is over.
		if( this._sucking )
		{
			return;
		}
		this._timeTilDeath += this.timeLeft;
		this._timeTilDeath = Mathf.Clamp( this._timeTilDeath, 0f, this.timeLeft );
		this._playerControl.MakeInvincible( this._timeTilDeath + 1f );
	}

	void Update()
	{
		Vector3 pos = this.player.transform.position;
		pos.z = this._zOffset;
		this.gameObject.transform.position = pos;

		if( this._sucking )
		{
			this._suckTimeLeft -= TimeManager.deltaTime;
			if( this._suckTimeLeft <= 0f )
			{
				this.EatCapturedDots();
				Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
				Destroy( this.gameObject );
			}
			return;
		}

		this.CaptureTouchingDots();

		this._timeTilDeath -= TimeManager.deltaTime;
		if( this._timeTilDeath <= 0f )
		{
			this.StartSucking();
		}
	}

	void CaptureTouchingDots()
	{
		bool capturedAny = false;
		GameObject[] enemies = CollisionResolver.Instance.allEnemies;
		foreach( GameObject enemy in enemies )
		{
			EnemyDotAI ai = enemy.GetComponent<EnemyDotAI>();
			if( this.CanCapture( ai ) && this.Touches( ai ) )
			{
				this.Capture( ai );
				capturedAny = true;
			}
		}

		// One message per frame with everything stuck so far; the combo monitor on this object
		// measures the pile.
		if( capturedAny )
		{
			Messenger<GameObject, List<HungryDotSuck>>.Invoke("capturedStickyEnemy", this.gameObject, this._sucks);
		}
	}

	bool CanCapture( EnemyDotAI ai )
	{
		if( ai == null || !ai.gameObject.activeInHierarchy || ai.skipCollisionResolution )
		{
			return false;
		}
		// Dots with their collider off (entering the arena, already captured) cannot be touched.
		Collider dotCollider = ai.gameObject.collider;
		return dotCollider == null || dotCollider.enabled;
	}

	bool Touches( EnemyDotAI ai )
	{
		Vector3 dotPos = ai.gameObject.transform.position;
		if( StickyShield.WithinReach( dotPos, this.gameObject.transform.position, this.captureRadius + ai.enemyRadius ) )
		{
			return true;
		}
		foreach( EnemyDotAI stuck in this._captured )
		{
			if( stuck != null && StickyShield.WithinReach( dotPos, stuck.gameObject.transform.position, stuck.enemyRadius + ai.enemyRadius ) )
			{
				return true;
			}
		}
		return false;
	}

	static bool WithinReach( Vector3 a, Vector3 b, float reach )
	{
		Vector3 diff = a - b;
		diff.z = 0f;
		return diff.sqrMagnitude <= reach * reach;
	}

	void Capture( EnemyDotAI ai )
	{
		if( ai.GetComponent<CapturedEnemy>() != null )
		{
			ai.ChangeToState( "CapturedEnemy" );
		}
		// Out of play: no crashing into the player, no other weapon, no wall bounces. Set after the
		// state change, which switches off a physics dot's behaviour and with it its bounce setting.
		ai.skipCollisionResolution = true;
		ai.disableBounceMovement = true;
		// Stuck dots ride on the shield; HungryDotSuck pulls toward this origin.
		ai.gameObject.transform.parent = this.gameObject.transform;
		this._captured.Add( ai );

		HungryDotSuck suck = ai.GetComponent<HungryDotSuck>();
		if( suck != null )
		{
			this._sucks.Add( suck );
		}
	}

	void StartSucking()
	{
		this._sucking = true;
		this.DecrementShieldCount();

		this._suckTimeLeft = 0f;
		foreach( HungryDotSuck suck in this._sucks )
		{
			if( suck != null && suck.gameObject.transform.parent == this.gameObject.transform )
			{
				suck.StartSuck();
				this._suckTimeLeft = this.suckTime;
			}
		}
	}

	void EatCapturedDots()
	{
		foreach( EnemyDotAI ai in this._captured )
		{
			// Dots cleared meanwhile (pooled elsewhere) are no longer ours.
			if( ai == null || !ai.gameObject.activeInHierarchy || ai.gameObject.transform.parent != this.gameObject.transform )
			{
				continue;
			}
			ai.gameObject.transform.parent = null;
			ai.skipCollisionResolution = false;
			CollisionResolver.Instance.KillEnemy( ai );
			this._counter.DotKills++;
		}
		this._captured.Clear();
		this._sucks.Clear();
	}

	public void CleanUp()
	{
		this.DecrementShieldCount();
		// Stuck dots are children; they leave through the resolver rather than with this object.
		this.EatCapturedDots();
		Destroy( this.gameObject );
	}

	public static void CleanUpStickyShields()
	{
		// Every object tagged stickyshield is expected to carry a StickyShield.
		GameObject[] shields = GameObject.FindGameObjectsWithTag("stickyshield");
		foreach( GameObject shield in shields )
		{
			shield.GetComponent<StickyShield>().CleanUp();
		}
	}

	void DecrementShieldCount()
	{
		// Each shield lowers the count once, however it ends.
		if( !this._counted )
		{
			return;
		}
		this._counted = false;
		StickyShield.SHIELD_COUNT--;
		if( StickyShield.SHIELD_COUNT < 0 )
		{
			StickyShield.SHIELD_COUNT = 0;
		}
	}
}
