using UnityEngine;

/// <summary>
/// Planet Cracker satellite strike. Play freezes (TimeManager time and the Freezer) while the
/// satellite charges, then its beam sweeps the arena from the left edge to the right; the beam's
/// DotKillData colliders kill every dot it crosses. Then play resumes and the weapon reports itself
/// finished and goes. Its timers run on Time.deltaTime, since TimeManager time is stopped.
/// </summary>
public class PlanetCrackerManager : MonoBehaviour
{
	public GameObject beam;
	public float chargeTime = 1f;
	public float sweepTime = 2f;

	private WorldBoundary _boundary;
	private float _chargeTimeLeft;
	private float _sweep;
	private bool _firing;
	private bool _frozen;
	private bool _finished;

	void Start()
	{
		this._boundary = GameObject.FindGameObjectWithTag("worldBounds").GetComponent<WorldBoundary>();

		this._chargeTimeLeft = this.chargeTime;
		this._sweep = 0f;
		this.beam.SetActive( false );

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

		if( !this._firing )
		{
			this._chargeTimeLeft -= Time.deltaTime;
			if( this._chargeTimeLeft <= 0f )
			{
				this._firing = true;
				this.PlaceBeam();
				this.beam.SetActive( true );
			}
			return;
		}

		this._sweep += Time.deltaTime / this.sweepTime;
		this.PlaceBeam();
		if( this._sweep >= 1f )
		{
			this._finished = true;
			this.Unfreeze();
			Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
			Destroy( this.gameObject );
		}
	}

	void PlaceBeam()
	{
		// The beam stands across the arena's middle and moves from the left edge to the right.
		Vector3 pos = this.beam.transform.position;
		pos.x = Mathf.Lerp( this._boundary.Left, this._boundary.Right, Mathf.Clamp01( this._sweep ) );
		pos.y = ( this._boundary.Top + this._boundary.Bottom ) * 0.5f;
		this.beam.transform.position = pos;
	}

	/// <summary>
	/// Removes the strike at once; resumes play if it was holding it frozen.
	/// </summary>
	public void CleanUp()
	{
		this._finished = true;
		this.Unfreeze();
		Destroy( this.gameObject );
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
