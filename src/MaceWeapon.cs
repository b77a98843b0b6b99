using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Laser mace: a head on a chain swung by the player's movement. The root follows the player; the
/// head keeps its momentum and is pulled along once the chain is taut. The head's DotKillData
/// colliders kill the dots it hits; after timeLeft the mace reports itself finished and goes.
/// The head's angle about the player is written to the mace's HingeJoint, if it has one.
/// </summary>
public class MaceWeapon : MonoBehaviour
{
	public GameObject maceHead;
	public float chainLength = 2.5f;
	public float timeLeft = 10f;
	/// <summary>
	/// Share of the head's speed kept per frame at 60 fps.
	/// </summary>
	public float swingFriction = 0.98f;

	private static List<MaceWeapon> _maces = new List<MaceWeapon>();

	private PlayerControl _player;
	private HingeJoint _joint;
	private Vector3 _headPosition;
	private Vector3 _headVelocity;
	private float _timeTilDeath;
	private bool _finished;

	void Awake()
	{
		MaceWeapon._maces.Add( this );
	}

	void OnDestroy()
	{
		MaceWeapon._maces.Remove( this );
	}

	void Start()
	{
		this._player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

		// With no physics solver the mace turns its own hinge, which MaceComboMonitor reads.
		this._joint = this.GetComponentInChildren<HingeJoint>();

		this._timeTilDeath = this.timeLeft;
		this._headPosition = this.maceHead.transform.position;
		this._headVelocity = Vector3.zero;
	}

	void Update()
	{
		if( this._finished )
		{
			return;
		}

		float dt = TimeManager.deltaTime;

		// The root rides on the player; the head is placed by hand after it, so moving the root
		// does not drag the head along.
		Vector3 anchor = this._player.gameObject.transform.position;
		anchor.z = this.gameObject.transform.position.z;
		this.gameObject.transform.position = anchor;

		if( dt > 0f )
		{
			this.SwingHead( anchor, dt );
		}
		this.maceHead.transform.position = this._headPosition;

		this._timeTilDeath -= dt;
		if( this._timeTilDeath <= 0f )
		{
			this._finished = true;
			Messenger<GameObject>.Invoke("weaponFinished", this.gameObject);
			Destroy( this.gameObject );
		}
	}

	void SwingHead( Vector3 anchor, float dt )
	{
		Vector3 oldPos = this._headPosition;
		Vector3 pos = oldPos + this._headVelocity * dt;

		// A taut chain holds the head at chainLength from the player, in the play plane.
		Vector3 offset = pos - anchor;
		offset.z = 0f;
		if( offset.sqrMagnitude > this.chainLength * this.chainLength )
		{
			offset = offset.normalized * this.chainLength;
			pos.x = anchor.x + offset.x;
			pos.y = anchor.y + offset.y;
		}

		// The velocity is what the head actually moved, so the pull of the chain becomes swing.
		this._headVelocity = ( pos - oldPos ) / dt;
		this._headVelocity.z = 0f;
		this._headVelocity *= TimeManager.instance.GetGeometricScalar( this.swingFriction );
		this._headPosition = pos;

		// The head faces away from the player, so its rotation follows the swing.
		if( offset.sqrMagnitude > float.Epsilon )
		{
			float angle = Mathf.Atan2( offset.y, offset.x ) * Mathf.Rad2Deg;
			this.maceHead.transform.rotation = Quaternion.AngleAxis( angle, Vector3.forward );
			if( this._joint != null )
			{
				this._joint.angle = angle;
			}
		}
	}

	public void CleanUp()
	{
		this._finished = true;
		Destroy( this.gameObject );
	}

	/// <summary>
	/// Removes every mace, for example when the player crashes or a boss arrives.
	/// </summary>
	public static void CleanUpAllMaces()
	{
		// A copy, since destroyed maces leave the list.
		List<MaceWeapon> maces = new List<MaceWeapon>( MaceWeapon._maces );
		foreach( MaceWeapon mace in maces )
		{
			if( mace != null )
			{
				mace.CleanUp();
			}
		}
	}
}
