using UnityEngine;

/// <summary>
/// Hazard on boss parts: while this component is enabled and activated, a killable player touching
/// its collider crashes. Contacts reach a disabled component too, so both flags are checked here.
/// </summary>
public class KillPlayerCollider : MonoBehaviour
{
	public bool activated = true;

	void OnTriggerEnter( Collider other )
	{
		this.TryKillPlayer( other.gameObject );
	}

	void OnTriggerStay( Collider other )
	{
		// A player still inside when its invincibility runs out is hit too.
		this.TryKillPlayer( other.gameObject );
	}

	void OnCollisionEnter( Collision collision )
	{
		// While a boss is alive the player's collider is solid, so contacts arrive as collisions.
		this.TryKillPlayer( collision.gameObject );
	}

	void TryKillPlayer( GameObject other )
	{
		if( !this.enabled || !this.activated )
		{
			return;
		}

		if( other.CompareTag("Player") )
		{
			PlayerControl control = other.GetComponent<PlayerControl>();
			// A player who cannot be killed just passes through without effect.
			if( control != null && control.IsKillable() )
			{
				control.CrashAndBurn();
			}
		}
	}
}
