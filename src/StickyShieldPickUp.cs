/*
 * On collection, removes any atomic shields. It then spawns a sticky shield at the player and
 * binds it to the player, or, when one already exists, finds it by its stickyshield tag and
 * extends its time.
 */
using System;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Sticky Shield PickUp")]
public class StickyShieldPickUp : PickUp
{
	public GameObject stickyPrefab;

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
		if (AtomicShield.SHIELD_COUNT > 0)
		{
			AtomicShield.CleanUpAtomicShields();
		}
		if (StickyShield.SHIELD_COUNT <= 0)
		{
			StickyShield newShield = (UnityEngine.Object.Instantiate(this.stickyPrefab, this.player.gameObject.transform.position, Quaternion.identity) as GameObject).GetComponent<StickyShield>();
			newShield.player = this.player.gameObject;
		}
		else
		{
			StickyShield stickyShield = GameObject.FindGameObjectWithTag("stickyshield").GetComponent<StickyShield>();
			stickyShield.ExtendTime();
		}
	}
}
