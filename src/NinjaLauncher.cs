/*
 * Holds enemy dots as children and, once StartLaunching is called, fires them at this object's
 * position as turret shots after waitTime. It fires either all at once or one every cascadeTime
 * seconds, then destroys itself. AddEnemy must be called after Start has created the list. Dots
 * removed from the arena are dropped from the list through the Messenger event while the component
 * is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class NinjaLauncher : MonoBehaviour
{
	public float waitTime;
	public float dotSpeed = 2f;
	public float cascadeTime = 0.2f;
	public bool cascades;

	[HideInInspector]
	public bool launching = false;

	[HideInInspector]
	public int enemiesToSpawn;

	private List<EnemyDotAI> enemies;
	private float waitTimeLeft;
	private float cascadeTimeLeft;

	void Start()
	{
		this.launching = false;
		this.enemies = new List<EnemyDotAI>();
		this.waitTimeLeft = this.waitTime;
		this.cascadeTimeLeft = this.cascadeTime;
	}

	void OnEnable()
	{
		// The listener is tied to the enabled state, so a disabled launcher does not receive
		// removals.
		Messenger< EnemyDotAI >.AddListener( "enemyDot_removed_from_arena", new Callback<EnemyDotAI>(this.OnDotDied));
	}
	
	void OnDisable()
	{
		Messenger< EnemyDotAI >.RemoveListener( "enemyDot_removed_from_arena", new Callback<EnemyDotAI>(this.OnDotDied));
	}
	
	protected void OnDotDied(EnemyDotAI ai )
	{
		if( this.enemies == null )
		{
			return;
		}

		if( this.enemies.Contains( ai ) )
		{
			// Unparents the removed dot so that destroying the launcher does not take it along.
			ai.gameObject.transform.parent = null;
			this.enemies.Remove( ai );
		}
	}

	void Update()
	{
		if( !this.launching )
		{
			return;
		}

		this.waitTimeLeft -= TimeManager.deltaTime;
		if( this.waitTimeLeft <= 0f )
		{
			if( this.cascades )
			{
				this.cascadeTimeLeft -= TimeManager.deltaTime;
				if( this.cascadeTimeLeft <= 0f )
				{
					this.cascadeTimeLeft = this.cascadeTime;
					this.LaunchNextDot();
					// The cascade ends when the spawn count reaches exactly zero, and that count
					// falls by one each launch whether or not a dot was left.
					if( this.enemiesToSpawn == 0 )
					{
						this.CleanUp();
					}
				}	
			}
			else
			{
				// The count is read first because each launch shrinks the list.
				int count = this.enemies.Count;
				for( int i = 0; i < count; i++ )
				{
					this.LaunchNextDot();
				}
				this.CleanUp();
			}
		}
	}

	protected void LaunchNextDot()
	{
		// Decrements even when the list is empty, so the cascade can still reach zero.
		this.enemiesToSpawn--;
		if( this.enemies.Count == 0 )
		{
			return;
		}

		EnemyDotAI ai = this.enemies[0];
		ai.skipCollisionResolution = false;
		ai.gameObject.collider.enabled = true;
		
		TurretShotEnemy shotAI = ai.gameObject.GetComponent<TurretShotEnemy>();
		shotAI.speed = this.dotSpeed;
		
		Vector3 origin = ai.gameObject.transform.position;
		// Aims from the dot toward the launcher's position.
		Vector3 direction = this.gameObject.transform.position - origin;
		shotAI.direction = direction.normalized;
		
		ai.gameObject.transform.parent = null;
		ai.ChangeToState("TurretShotEnemy");

		this.enemies.Remove(ai);
	}

	protected void CleanUp()
	{
		Destroy( this.gameObject );
	}

	public void AddEnemy( EnemyDotAI ai )
	{
		this.enemies.Add( ai );
		ai.gameObject.transform.parent = this.gameObject.transform;
	}

	public void StartLaunching()
	{
		this.launching = true;
	}
}
