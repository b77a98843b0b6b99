using UnityEngine;

/// <summary>
/// Listens to the player swinging the Longshot blades: every swingAngle degrees the player's heading
/// turns, the swing sound plays.
/// </summary>
public class LaserSwordSwingListener : MonoBehaviour
{
	[HideInInspector]
	public GameObject player;

	public float swingAngle = 180f;
	public string swingSound = "weapon/laser_mace_swoosh";

	private PlayerControl _control;
	private float _lastAngle;
	private bool _hasAngle;
	private float _turned;

	void Start()
	{
		this._control = this.player.GetComponent<PlayerControl>();
	}

	void Update()
	{
		Vector3 heading = this._control.lastHeading;
		heading.z = 0f;
		// A standing player is not swinging.
		if( heading.sqrMagnitude <= float.Epsilon )
		{
			return;
		}

		float angle = Mathf.Atan2( heading.y, heading.x ) * Mathf.Rad2Deg;
		if( this._hasAngle )
		{
			// DeltaAngle handles wrap-around; turning either way counts toward a swing.
			this._turned += Mathf.Abs( Mathf.DeltaAngle( this._lastAngle, angle ) );
			if( this._turned >= this.swingAngle )
			{
				this._turned -= this.swingAngle;
				Fabric.EventManager.Instance.PostEvent( this.swingSound, Fabric.EventAction.PlaySound, this.player );
			}
		}
		this._lastAngle = angle;
		this._hasAngle = true;
	}
}
