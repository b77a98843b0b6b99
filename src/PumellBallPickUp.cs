/*
 * On collection, spawns a brimstone roller at the pickup that moves at the player's speed along
 * the player's last heading, and plays the brimstone sound from the pickup.
 */
using System;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Brimstone PickUp")]
public class PumellBallPickUp : PickUp
{
	public GameObject brimStonePrefab;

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
		Vector3 position = base.gameObject.transform.position;
		GameObject brimstone = UnityEngine.Object.Instantiate(this.brimStonePrefab, position, Quaternion.identity) as GameObject;
		brimstone.GetComponent<BrimstoneRoller>().speed = base.player.playerSpeed;
		// Normalized so the roller's speed alone sets its pace.
		brimstone.GetComponent<CapMovementController>().direction = base.player.lastHeading.normalized;
		Fabric.EventManager.Instance.PostEvent("weapon/brimstone_hit_player", Fabric.EventAction.PlaySound, base.gameObject);
	}
}
