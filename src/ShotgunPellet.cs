using UnityEngine;

/// <summary>
/// Pooled magic missile: flies straight along Direction until it leaves the arena or its time runs
/// out, then tells its arbiter and goes back to the pool. Its DotKillData children do the killing.
/// </summary>
public class ShotgunPellet : MonoBehaviour
{
	public float speed = 12f;
	public float timeToLive = 3f;

	/// <summary>
	/// Set by MagicMissileArbiter.AddMissile; cleared on every reuse.
	/// </summary>
	[HideInInspector]
	public MagicMissileArbiter arbiter;

	private Vector3 _direction;
	private float _timeLeft;
	private bool _finished;
	private WorldBoundary _boundary;

	public Vector3 Direction
	{
		get { return this._direction; }
		set { this._direction = value; }
	}

	/// <summary>
	/// Resets a pooled missile for reuse, because Start runs only once per object.
	/// </summary>
	public void SafeStart()
	{
		this._timeLeft = this.timeToLive;
		this._finished = false;
		this.arbiter = null;
		if( this._boundary == null )
		{
			this._boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();
		}
	}

	/// <summary>
	/// Turns the missile to face angleDegrees about z, measured from +x.
	/// </summary>
	public void SetOrientation( float angleDegrees )
	{
		this.gameObject.transform.rotation = Quaternion.AngleAxis( angleDegrees, Vector3.forward );
	}

	void Update()
	{
		if( this._finished )
		{
			return;
		}

		Vector3 pos = this.gameObject.transform.position;
		pos += this._direction * this.speed * TimeManager.deltaTime;
		this.gameObject.transform.position = pos;

		this._timeLeft -= TimeManager.deltaTime;
		if( this._timeLeft <= 0f || !this._boundary.PointInBounds( pos ) )
		{
			this.Finish();
		}
	}

	void Finish()
	{
		this._finished = true;
		ObjectPool.instance.PoolObject( this.gameObject );
	}
}
