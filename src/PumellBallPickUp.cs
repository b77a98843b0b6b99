using System;
using UnityEngine;

/// <summary>
/// Pick-up that launches a brimstone roller along the player's heading at the player's speed.
/// </summary>
[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Brimstone PickUp")]
public class PumellBallPickUp : PickUp
{
	public GameObject brimStonePrefab;

	public PumellBallPickUp()
	{
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
	}

	public override void DoAction()
	{
		Vector3 vector3 = base.gameObject.transform.position;
		GameObject gameObject = UnityEngine.Object.Instantiate(this.brimStonePrefab, vector3, Quaternion.identity) as GameObject;
		gameObject.GetComponent<BrimstoneRoller>().speed = base.player.playerSpeed;
		gameObject.GetComponent<CapMovementController>().direction = base.player.lastHeading.normalized;
		Fabric.EventManager.Instance.PostEvent("weapon/brimstone_hit_player", Fabric.EventAction.PlaySound, base.gameObject);
	}
}
