/*
 * On collection, spawns nukeExplosionPrefab unrotated at the pickup's spot; drifting and player
 * contact come from PickUp.
 */
using System;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Nuke PickUp")]
public class NukePickUp : PickUp
{
	public GameObject nukeExplosionPrefab;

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
		UnityEngine.Object.Instantiate(this.nukeExplosionPrefab, base.gameObject.transform.position, Quaternion.identity);
	}
}
