using UnityEngine;

/// <summary>
/// Holder of the two Longshot blades (with their shared KillCounter): the weapon lasts timeLeft
/// seconds of game time, or until the dual lasers are cancelled, then reports itself finished and
/// goes.
/// </summary>
public class LaserSwordArbiter : MonoBehaviour
{
	public float timeLeft;

	private bool _finished;

	void OnEnable()
	{
		Messenger.AddListener("cancelAllDualLasers", OnCancelAllDualLasers);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("cancelAllDualLasers", OnCancelAllDualLasers);
	}

	void Update()
	{
		this.timeLeft -= TimeManager.deltaTime;
		if( this.timeLeft <= 0f )
		{
			this.Finish();
		}
	}

	void OnCancelAllDualLasers()
	{
		this.Finish();
	}

	void Finish()
	{
		// Runs once, whether time ran out or the lasers were cancelled.
		if( this._finished )
		{
			return;
		}
		this._finished = true;
		Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
		Destroy( this.gameObject );
	}
}
