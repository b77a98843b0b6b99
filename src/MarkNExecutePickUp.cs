/*
 * On collection, spawns markNExecuteManagerPrefab unrotated at the pickup's spot; drifting and
 * player contact come from PickUp.
 */
using System;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Mark n Execute PickUp")]
public class MarkNExecutePickUp : PickUp
{
	public GameObject markNExecuteManagerPrefab;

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
		UnityEngine.Object.Instantiate(this.markNExecuteManagerPrefab, base.gameObject.transform.position, Quaternion.identity);
	}
}
