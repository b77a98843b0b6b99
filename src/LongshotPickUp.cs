using System;
using UnityEngine;

/// <summary>
/// Pick-up that, when touched, freezes the game briefly, shakes the camera and fires two opposed
/// longshot charges sharing one kill counter.
/// </summary>
[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Longshot PickUp")]
public class LongshotPickUp : PickUp
{
	public GameObject longShotChargePrefab;

	public LongshotPickUp()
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
		FreezeFrameScript.FreezeGame(1f);
		CameraShakeEffects component = Camera.main.GetComponent<CameraShakeEffects>();
		component.ShakeCamera(0.05f, 0.25f);
		// Two charges pointing opposite ways: one unrotated and one turned 180 degrees about z.
		// Each entry pairs with the same index in flagArray.
		Vector3[] vector3sArray = new Vector3[2]
		{
			new Vector3(0f, 0f, 0f),
			new Vector3(0f, 0f, 180f)
		};
		// Only the second, reversed charge is mounted on the tail.
		bool[] flagArray = new bool[2]
		{
			false,
			true
		};
		// The holder stays inactive until every component and charge is wired up, so its
		// components' OnEnable runs only after setup.
		GameObject gameObject = new GameObject();
		gameObject.SetActive(false);
		LaserSwordArbiter laserSwordArbiter = gameObject.AddComponent<LaserSwordArbiter>();
		LaserSwordSwingListener laserSwordSwingListener = gameObject.AddComponent<LaserSwordSwingListener>();
		laserSwordSwingListener.player = this.player.gameObject;
		KillCounter killCounter = gameObject.AddComponent<KillCounter>();
		killCounter.counterType = WeaponCounterType.Laser;
		for (int i = 0; i < (int)vector3sArray.Length; i++)
		{
			LongshotCharge componentInChildren = (UnityEngine.Object.Instantiate(this.longShotChargePrefab, base.gameObject.transform.position, Quaternion.identity) as GameObject).GetComponent<LongshotCharge>();
			componentInChildren.offsetRotation = vector3sArray[i];
			componentInChildren.mountOnTail = flagArray[i];
			componentInChildren.killCounter = killCounter;
			// Every charge writes here, so the last charge's chargeTime is the one the arbiter
			// keeps.
			laserSwordArbiter.timeLeft = componentInChildren.chargeTime;
		}
		gameObject.SetActive(true);
	}
}
