using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mark & Execute. Play freezes (TimeManager time and the Freezer); one by one the dots nearest
/// to where it was picked up are painted as targets, up to maxTargets. Then play resumes and every
/// painted dot is executed at once; the weapon reports itself finished and goes. Its timers run on
/// Time.deltaTime, since TimeManager time is stopped.
/// </summary>
public class MarknExecuteManager : MonoBehaviour
{
	public GameObject markPrefab;
	public int maxTargets = 10;
	public float paintInterval = 0.15f;
	public float executeDelay = 0.5f;

	private KillCounter _counter;
	private WorldBoundary _boundary;
	private List<EnemyDotAI> _painted = new List<EnemyDotAI>();
	private List<GameObject> _marks = new List<GameObject>();
	private float _timeTilPaint;
	private float _timeTilExecute;
	private bool _painting;
	private bool _frozen;
	private bool _finished;

	void Start()
	{
		// Requires a KillCounter on the same object; it is credited with every execution.
		this._counter = this.GetComponent<KillCounter>();
		this._boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();

		this._painting = true;
		this._timeTilPaint = this.paintInterval;

		this._frozen = true;
		TimeManager.timeScale = 0f;
		Freezer.FreezeAll();
	}

	void Update()
	{
		// A paused game holds the strike too, although its timers run on Unity time.
		if( this._finished || TimeManager.isPaused )
		{
			return;
		}

		if( this._painting )
		{
			this._timeTilPaint -= Time.deltaTime;
			if( this._timeTilPaint <= 0f )
			{
				this._timeTilPaint = this.paintInterval;
				// Painting stops at maxTargets or when no valid dot is left.
				if( this._painted.Count >= this.maxTargets || !this.PaintNextTarget() )
				{
					this._painting = false;
					this._timeTilExecute = this.executeDelay;
				}
			}
			return;
		}

		this._timeTilExecute -= Time.deltaTime;
		if( this._timeTilExecute <= 0f )
		{
			this.Execute();
		}
	}

	bool PaintNextTarget()
	{
		Vector3 origin = this.gameObject.transform.position;
		origin.z = 0f;

		EnemyDotAI nearest = null;
		float nearestDistance = float.MaxValue;
		foreach( GameObject enemy in CollisionResolver.Instance.allEnemies )
		{
			EnemyDotAI ai = enemy.GetComponent<EnemyDotAI>();
			if( !this.IsValidTarget( ai ) )
			{
				continue;
			}
			Vector3 pos = enemy.transform.position;
			pos.z = 0f;
			float distance = ( pos - origin ).sqrMagnitude;
			if( distance < nearestDistance )
			{
				nearestDistance = distance;
				nearest = ai;
			}
		}

		if( nearest == null )
		{
			return false;
		}

		this._painted.Add( nearest );
		if( this.markPrefab != null )
		{
			// Play is frozen, so the mark stays on its dot without following it.
			Vector3 markPos = nearest.gameObject.transform.position;
			markPos.z -= 1f;
			this._marks.Add( Instantiate( this.markPrefab, markPos, Quaternion.identity ) as GameObject );
		}
		Messenger<GameObject>.Invoke("targetPainted", nearest.gameObject);
		return true;
	}

	bool IsValidTarget( EnemyDotAI ai )
	{
		// Only dots in play and inside the arena, as MarkAndExecuteComboMonitor counts them.
		if( ai == null || this._painted.Contains( ai ) || !ai.gameObject.activeInHierarchy || ai.skipCollisionResolution )
		{
			return false;
		}
		return this._boundary.PointInBounds( ai.gameObject.transform.position );
	}

	void Execute()
	{
		this._finished = true;
		this.Unfreeze();
		this.DestroyMarks();

		foreach( EnemyDotAI ai in this._painted )
		{
			// A target that left play meanwhile is spared.
			if( ai == null || !ai.gameObject.activeInHierarchy || ai.skipCollisionResolution )
			{
				continue;
			}
			CollisionResolver.Instance.KillEnemy( ai );
			this._counter.DotKills++;
		}
		this._painted.Clear();

		Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
		Destroy( this.gameObject );
	}

	/// <summary>
	/// Removes the weapon at once, executing nobody; resumes play if it was holding it frozen.
	/// </summary>
	public void CleanUp()
	{
		this._finished = true;
		this.Unfreeze();
		this.DestroyMarks();
		Destroy( this.gameObject );
	}

	void DestroyMarks()
	{
		foreach( GameObject mark in this._marks )
		{
			Destroy( mark );
		}
		this._marks.Clear();
	}

	void Unfreeze()
	{
		if( this._frozen )
		{
			this._frozen = false;
			Freezer.UnfreezeAll();
			TimeManager.timeScale = 1f;
		}
	}
}
