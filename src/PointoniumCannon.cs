/*
 * Fires pointonium pickups from this object toward its gunMount after an activation delay. It
 * fires once every coolDown seconds, and an optional repeating on/off pattern can skip shots. Each
 * shot adds a random angle offset and a random extra speed, and gets a constant friction vector
 * along its direction. OnDrawGizmos shows the aim line in the editor.
 */
using UnityEngine;

public class PointoniumCannon : MonoBehaviour
{
	public float activiationDelay = 3f;
	public float coolDown = 0.5f;
	public float pointoniumSpeed = 1f;
	public float pointoniumLifeInSeconds = 5f;

	public GameObject gunMount;
	public bool largePointonium;
	public float speedVariance;
	public float friction;
	public int angleSpread;
	
	public bool allowPointoniumToIntro = true;
	
	public bool[] firingPattern;
	[HideInInspector]
	public int pointoniumFired;
	
	private float timeTilFire;
	private int firingPatternIndex;
	private bool useFiringPattern;

	void Start()
	{
		this.firingPatternIndex = 0;
		this.useFiringPattern = false;
		if( this.firingPattern != null )
		{
			// An empty or missing pattern means every cooldown tick fires.
			this.useFiringPattern = this.firingPattern.Length > 0;
		}
	}

	void OnDrawGizmos()
	{
		if( this.gunMount != null )
		{
			Vector3 origin = this.gameObject.transform.position;
			Vector3 direction = this.gunMount.transform.position - origin;
			direction.Normalize();
			direction *= 1f;
		
			Gizmos.DrawLine( origin, origin + direction );
		}
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere( this.gameObject.transform.position, 0.1f );
	}

	void Update()
	{
		if( this.activiationDelay > 0f )
		{
			this.activiationDelay -= Time.deltaTime;
			return;
		}

		this.timeTilFire -= TimeManager.deltaTime;
		// timeTilFire starts at zero, so the first shot comes on the first frame after the delay.
		if( this.timeTilFire < 0f  )
		{
			// The cooldown restarts even when the pattern skips a shot. The pattern therefore
			// counts ticks, not shots.
			timeTilFire = coolDown;
			if( this.CanShoot() )
			{
				this.ShootPointonium();
			}
		}
	}
	
	protected bool CanShoot()
	{
		if( this.useFiringPattern )
		{
			// Steps through the pattern and wraps. The pattern true, false, false fires on the
			// first of every three ticks.
			bool canShoot = this.firingPattern[this.firingPatternIndex];

			this.firingPatternIndex++;
			if( this.firingPatternIndex >= this.firingPattern.Length )
			{
				this.firingPatternIndex = 0;
			}
			return canShoot;
		}	
		return true;
	}

	protected void ShootPointonium()
	{
		Vector3 mount = this.gunMount.transform.position;

		Vector3 dir = mount - this.gameObject.transform.position;
		float angle = Mathf.Atan2( dir.y, dir.x) * Mathf.Rad2Deg;
		// The integer overload of Random.Range returns a whole number of degrees and excludes the
		// upper bound. With angleSpread 30, the offset runs from -15 to 14.
		angle += UnityEngine.Random.Range( -this.angleSpread / 2, this.angleSpread / 2);

		dir = new Vector3( Mathf.Cos( angle * Mathf.Deg2Rad ), Mathf.Sin( angle *Mathf.Deg2Rad), 0f );
		dir *= this.pointoniumSpeed + Random.Range( 0f, this.speedVariance );

		Vector3 fric = dir;
		fric.Normalize();
		// The friction vector has the same direction as the shot and a length equal to friction.
		fric *= this.friction;

		GameObject p = Pointonium.CreatePointonium( this.largePointonium, mount, this.pointoniumLifeInSeconds, dir, fric );
		if( !this.allowPointoniumToIntro )
		{
			p.GetComponent<Pointonium>().CancelIntro();
		}

		this.pointoniumFired++;
	}
}
