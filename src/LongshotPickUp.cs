/*
 * On collection, freezes the game briefly, shakes the camera and spawns two LongshotCharge
 * objects. Both charges share one Laser kill counter and a LaserSwordArbiter that sit on a
 * separate holder object.
 */
using System;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Longshot PickUp")]
public class LongshotPickUp : PickUp
{
	public GameObject longShotChargePrefab;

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
		FreezeFrameScript.FreezeGame(1f);
		CameraShakeEffects cameraShake = Camera.main.GetComponent<CameraShakeEffects>();
		cameraShake.ShakeCamera(0.05f, 0.25f);
		// Two charges pointing opposite ways: one unrotated and one turned 180 degrees about z.
		// Each entry pairs with the same index in mountOnTail.
		Vector3[] offsetRotations = new Vector3[2]
		{
			new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 180f)
		};
		bool[] mountOnTail = new bool[2]
		{
			false,
			true
		};
		GameObject holder = new GameObject();
		// The holder stays inactive while its components are added and filled in; Unity holds back
		// Awake and OnEnable of components on an inactive object until SetActive(true) at the end.
		holder.SetActive(false);
		LaserSwordArbiter laserSwordArbiter = holder.AddComponent<LaserSwordArbiter>();
		LaserSwordSwingListener laserSwordSwingListener = holder.AddComponent<LaserSwordSwingListener>();
		laserSwordSwingListener.player = this.player.gameObject;
		KillCounter killCounter = holder.AddComponent<KillCounter>();
		killCounter.counterType = WeaponCounterType.Laser;
		for (int i = 0; i < offsetRotations.Length; i++)
		{
			LongshotCharge charge = (UnityEngine.Object.Instantiate(this.longShotChargePrefab, base.gameObject.transform.position, Quaternion.identity) as GameObject).GetComponent<LongshotCharge>();
			charge.offsetRotation = offsetRotations[i];
			charge.mountOnTail = mountOnTail[i];
			charge.killCounter = killCounter;
			// Each pass overwrites this, so the arbiter keeps the last charge's chargeTime.
			laserSwordArbiter.timeLeft = charge.chargeTime;
		}
		holder.SetActive(true);
	}
}
