/*
 * On collection, spawns planetCrackerManagerPrefab unrotated at the pickup's spot; drifting and
 * player contact come from PickUp.
 */
using System;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Planet Cracker Pick Up")]
public class PlanetCrackerPickUp : PickUp
{
	public GameObject planetCrackerManagerPrefab;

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
		UnityEngine.Object.Instantiate(this.planetCrackerManagerPrefab, base.gameObject.transform.position, Quaternion.identity);
	}
}
