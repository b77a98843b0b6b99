/*
 * On collection, fires numberOfPellets pooled pellets from the player in an even fan of
 * angleSpread degrees centred on the player's last heading. The pellet kind comes from
 * missilePrefabNames at the index chosen by SetColor. All pellets are registered with one
 * MagicMissileArbiter, and their DotKillData share one kill counter. The arbiter and counter sit
 * on a holder that stays inactive until setup ends.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Pick Ups/Shotgun PickUp")]
public class ShotgunPickUp : PickUp
{
	public List<string> missilePrefabNames;

	public float angleSpread = 30f;

	public int numberOfPellets = 3;

	private PlayerControl playerController;

	private int selectedIndex;

	public override void DoAction()
	{
		Vector3 position = this.playerController.gameObject.transform.position;
		Vector3 lastHeading = this.playerController.lastHeading;
		// Each pellet turns by spread/(pellets - 1) degrees, so the fan ends at +half the spread.
		// With 30 degrees and 3 pellets that is 15 degrees per step.
		Quaternion step = Quaternion.AngleAxis(this.angleSpread / (this.numberOfPellets - 1), Vector3.forward);
		// Rotating back by half the spread gives the first pellet, so with the defaults the
		// pellets point -15, 0 and +15 degrees off the heading.
		Quaternion fanStart = Quaternion.AngleAxis(-this.angleSpread / 2f, Vector3.forward);
		Vector3 direction = fanStart * lastHeading;
		GameObject holder = new GameObject();
		holder.SetActive(false);
		MagicMissileArbiter magicMissileArbiter = holder.AddComponent<MagicMissileArbiter>();
		KillCounter killCounter = holder.AddComponent<KillCounter>();
		killCounter.counterType = WeaponCounterType.MagicMissile;
		holder.transform.position = position;
		Messenger<int>.Invoke("magicMissileTriggered", this.selectedIndex);
		for (int i = 0; i < this.numberOfPellets; i++)
		{
			GameObject missile = ObjectPool.instance.GetObjectForType(this.missilePrefabNames[this.selectedIndex], false);
			missile.transform.position = position;
			ShotgunPellet pellet = missile.GetComponent<ShotgunPellet>();
			// SafeStart runs before Direction and orientation are set on the pooled object.
			pellet.SafeStart();
			pellet.Direction = direction.normalized;
			// Atan2 gives radians from the x axis; they are converted to degrees for the
			// orientation.
			float angle = Mathf.Atan2(direction.y, direction.x);
			pellet.SetOrientation(angle * Mathf.Rad2Deg);
			direction = step * direction;
			magicMissileArbiter.AddMissile(pellet);
			DotKillData[] componentsInChildren = missile.GetComponentsInChildren<DotKillData>();
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				componentsInChildren[j].killCounter = killCounter;
			}
		}
		holder.SetActive(true);
		Fabric.EventManager.Instance.PostEvent("weapon/magic_missile_explodes", Fabric.EventAction.PlaySound, holder);
	}

	public override void Start()
	{
		base.Start();
		this.playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
	}

	/// <summary>
	/// Maps a colour to an index into missilePrefabNames: blue 0, green 1, purple 2, yellow 3 and
	/// anything else 0. Yellow needs at least four names.
	/// </summary>
	public void SetColor(MagicColor color)
	{
		switch (color)
		{
			case MagicColor.Blue:
			{
				this.selectedIndex = 0;
				break;
			}
			case MagicColor.Green:
			{
				this.selectedIndex = 1;
				break;
			}
			case MagicColor.Yellow:
			{
				this.selectedIndex = 3;
				break;
			}
			case MagicColor.Purple:
			{
				this.selectedIndex = 2;
				break;
			}
			default:
			{
				this.selectedIndex = 0;
				break;
			}
		}
	}

	public override void Update()
	{
		base.Update();
	}
}
