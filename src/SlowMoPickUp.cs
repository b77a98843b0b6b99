/*
 * On collection, tells the SloMotionHandler on the main camera to start slowing time.
 */
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Slowmo Pickup")]
public class SlowMoPickUp : PickUp
{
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
		Camera.main.GetComponent<SloMotionHandler>().StartSlowingDown();
	}
}
