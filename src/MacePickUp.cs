/*
 * On collection, spawns maceObjectPrefab unrotated at the pickup's spot; drifting and player
 * contact come from PickUp.
 */
using System;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Mace PickUp")]
public class MacePickUp : PickUp
{
	public GameObject maceObjectPrefab;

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
		UnityEngine.Object.Instantiate(this.maceObjectPrefab, base.gameObject.transform.position, Quaternion.identity);
	}
}
