/*
 * Each frame turns the sibling ReticleTiltControl's angle, in degrees, into a unit heading in the
 * xy plane and stores it as the player's last heading.
 */
using UnityEngine;

[RequireComponent(typeof(ReticleTiltControl))]
public class LastHeadingSetter : MonoBehaviour
{
	private PlayerControl _player;

	private ReticleTiltControl _tilter;

	private Vector3 _newHeading;

	private void Start()
	{
		this._newHeading = new Vector3();
		this._tilter = base.GetComponent<ReticleTiltControl>();
		this._player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}

	private void Update()
	{
		// An angle of 90 gives the heading (0, 1, 0).
		this._newHeading.x = Mathf.Cos(Mathf.Deg2Rad * this._tilter.angle);
		this._newHeading.y = Mathf.Sin(Mathf.Deg2Rad * this._tilter.angle);
		this._newHeading.z = 0f;
		// Assigning copies the struct, so refilling _newHeading next frame leaves this value
		// alone.
		this._player.lastHeading = this._newHeading;
	}
}
