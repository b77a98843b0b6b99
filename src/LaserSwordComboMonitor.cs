/*
 * Pushes pick-ups sideways off the sword and turns each into a combo link. The first trigger
 * contact (enter, stay or exit) with a "pickUp" collider records it, unlocks award 8, pushes it
 * perpendicular to the blade and adds the link.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class LaserSwordComboMonitor : BaseComboMonitor
{	
	public string comboName = "Laser Pool";
	public float pushPickUpForce = 70;
	
	private bool _triggered;
	
	private List<Collider> _hitPickUps;

	void Awake()
	{
		_hitPickUps = new List<Collider>();
		
		// Unparented on wake, so it no longer follows its former parent's transform.
		gameObject.transform.parent = null;
	}
	
	public override void Start ()
	{
		base.Start();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		OnHitPickUp(other);
	}
	
	void OnTriggerExit(Collider other)
	{
		OnHitPickUp(other);
	}
	
	void OnTriggerStay(Collider other)
	{
		OnHitPickUp(other);
	}
	
	void OnHitPickUp(Collider other)
	{
		if( !gameObject.activeInHierarchy ) return;
		if( !enabled ) return;
		// The list is never cleared, so each collider is handled once for this object's lifetime
		// and its later stay or exit events are ignored.
		if( _hitPickUps.Contains(other) ) return;		
		
		if( other.CompareTag("pickUp") )
		{
			_hitPickUps.Add(other);
			
			_triggered = true;
			Vector3 hit = other.gameObject.transform.position;
			// The blade runs along the local right axis; crossing that with forward gives the
			// in-plane perpendicular.
			Vector3 dir = (gameObject.transform.rotation * Vector3.right);
			Vector3 newDir = Vector3.Cross(dir, Vector3.forward);
			
			// The push flips when IsLeft2D returns 1 for the pick-up against the blade line, so
			// the side a pick-up lies on sets its push direction.
			if( GameUtils.IsLeft2D (hit, gameObject.transform.position, gameObject.transform.position + dir) == 1 )
			{
				newDir = -newDir;
			}
		
			AwardListener.UnlockAward(8);
			
			other.gameObject.GetComponent<PickUp>().Push(newDir, pushPickUpForce);
			
			ComboMonitor.Instance.AddLink(new ComboChainLink(comboName));
		}
	}
}
