using UnityEngine;

/// <summary>
/// One blade of the Longshot laser: mounted on the player's nose (or tail), turned by
/// offsetRotation from the player's heading, for chargeTime seconds. Its DotKillData colliders (the
/// beam) kill the dots it crosses and report to the shared killCounter.
/// </summary>
public class LongshotCharge : MonoBehaviour
{
	public float chargeTime = 5f;

	[HideInInspector]
	public KillCounter killCounter;
	[HideInInspector]
	public bool mountOnTail;
	[HideInInspector]
	public Vector3 offsetRotation;

	private PlayerControl _player;
	private float _timeLeft;
	private float _headingAngle;

	void OnEnable()
	{
		Messenger.AddListener("cancelAllDualLasers", OnCancelAllDualLasers);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("cancelAllDualLasers", OnCancelAllDualLasers);
	}

	void Start()
	{
		this._player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
		this._timeLeft = this.chargeTime;
		DotKillData.AssignKillCounter( this.gameObject, this.killCounter );
		this.UpdateMount();
	}

	void Update()
	{
		this.UpdateMount();

		this._timeLeft -= TimeManager.deltaTime;
		if( this._timeLeft <= 0f )
		{
			Destroy( this.gameObject );
		}
	}

	void UpdateMount()
	{
		Vector3 heading = this._player.lastHeading;
		heading.z = 0f;
		// A standing player keeps the last direction it faced.
		if( heading.sqrMagnitude > float.Epsilon )
		{
			this._headingAngle = Mathf.Atan2( heading.y, heading.x ) * Mathf.Rad2Deg;
		}

		Quaternion facing = Quaternion.AngleAxis( this._headingAngle, Vector3.forward );
		// The nose is one player radius ahead along the heading, the tail one radius behind.
		Vector3 mount = facing * Vector3.right * this._player.playerRadius;
		if( this.mountOnTail )
		{
			mount = -mount;
		}

		Vector3 pos = this._player.gameObject.transform.position + mount;
		pos.z = this.gameObject.transform.position.z;
		this.gameObject.transform.position = pos;
		// The beam runs along local +x, so with no offset it points where the player heads.
		this.gameObject.transform.rotation = facing * Quaternion.Euler( this.offsetRotation );
	}

	void OnCancelAllDualLasers()
	{
		Destroy( this.gameObject );
	}
}
