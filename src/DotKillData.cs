using UnityEngine;

/// <summary>
/// Kill collider of a weapon: an enemy dot whose collider touches this object's collider is
/// killed and credited to killCounter. The weapon that owns it hands over its KillCounter, or it
/// is the KillCounter on the kill collider's own object or a parent.
/// </summary>
public class DotKillData : MonoBehaviour
{
	[HideInInspector]
	public KillCounter killCounter;

	void OnTriggerEnter( Collider other )
	{
		this.KillDot( other );
	}

	void OnTriggerStay( Collider other )
	{
		this.KillDot( other );
	}

	void KillDot( Collider other )
	{
		// Contacts can still arrive for a switched-off kill collider; those do nothing.
		if( !this.enabled || !this.gameObject.activeInHierarchy )
		{
			return;
		}

		// The dot's collider sits on the dot itself or on a child tagged enemyDotCollider.
		EnemyDotAI ai = other.gameObject.GetComponent<EnemyDotAI>();
		if( ai == null && other.gameObject.transform.parent != null )
		{
			ai = other.gameObject.transform.parent.gameObject.GetComponent<EnemyDotAI>();
		}

		// Dots held out of play (launchers, captured dots) and dots already gone are left alone.
		if( ai == null || ai.skipCollisionResolution || !ai.gameObject.activeInHierarchy )
		{
			return;
		}

		// The death effect flies away from the weapon.
		Vector3 away = ai.gameObject.transform.position - this.gameObject.transform.position;
		away.z = 0f;
		ai.deathDirection = away.normalized;

		CollisionResolver.Instance.KillEnemy( ai );
		// A weapon that hands over no counter (the brimstone) is credited through the KillCounter
		// on this object or the nearest parent.
		for( Transform t = this.transform; this.killCounter == null && t != null; t = t.parent )
		{
			this.killCounter = t.GetComponent<KillCounter>();
		}
		if( this.killCounter != null )
		{
			this.killCounter.DotKills++;
		}
	}

	/// <summary>
	/// Hands counter to every kill collider under weapon, including switched-off ones.
	/// </summary>
	public static void AssignKillCounter( GameObject weapon, KillCounter counter )
	{
		DotKillData[] killers = weapon.GetComponentsInChildren<DotKillData>( true );
		foreach( DotKillData killer in killers )
		{
			killer.killCounter = counter;
		}
	}
}
