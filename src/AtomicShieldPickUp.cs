using System;
using UnityEngine;

/// <summary>
/// Pick-up that dresses the player in the Brilliant Disguise (atomic shield). Sticky shields are
/// removed first, and an existing disguise has its time extended instead of a second one being
/// added.
/// </summary>
public class AtomicShieldPickUp : PickUp
{
	public GameObject atomicShieldPrefab;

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
		if (StickyShield.SHIELD_COUNT > 0)
		{
			StickyShield.CleanUpStickyShields();
		}
		if (AtomicShield.SHIELD_COUNT <= 0)
		{
			AtomicShield atomicShield = (UnityEngine.Object.Instantiate(this.atomicShieldPrefab, this.player.gameObject.transform.position, Quaternion.identity) as GameObject).GetComponent<AtomicShield>();
			atomicShield.followTarget = this.player;
		}
		else
		{
			GameObject shield = GameObject.FindGameObjectWithTag("dotcostume");
			shield.GetComponent<AtomicShield>().ExtendTime();
			shield.GetComponent<BrilliantDisguiseComboMonitor>().OnExtension(shield);
		}
	}
}
