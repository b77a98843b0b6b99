using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holder of one magic missile volley (with its KillCounter): once every missile it was given has
/// finished, the volley is over, so it reports itself finished and goes.
/// </summary>
public class MagicMissileArbiter : MonoBehaviour
{
	private List<ShotgunPellet> _missiles = new List<ShotgunPellet>();
	private bool _finished;

	public void AddMissile( ShotgunPellet missile )
	{
		missile.arbiter = this;
		this._missiles.Add( missile );
	}

	void Update()
	{
		// A missile pooled or taken over by another volley no longer counts as in flight.
		this._missiles.RemoveAll( m => m == null || !m.gameObject.activeInHierarchy || m.arbiter != this );

		if( this._missiles.Count == 0 && !this._finished )
		{
			this._finished = true;
			Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
			Destroy( this.gameObject );
		}
	}
}
