/*
 * Awards "Nearly Skewered" once per enable when a living player touches this trigger. Any enter,
 * stay or exit with a "Player" collider outside pause adds award 10 progress, adds the link and
 * sends "SkewerComboTriggered".
 */
using UnityEngine;

public class SkewerComboMonitor : BaseComboMonitor
{	
	public string comboName = "Nearly Skewered";
	
	private bool _triggered;
	
	public override void Start ()
	{
		base.Start();	
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		// Reset on enable, so each re-enable allows one more award.
		_triggered = false;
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
		OnShavedSkewer(other);
	}
	
	void OnTriggerExit(Collider other)
	{
		OnShavedSkewer(other);
	}
	
	void OnTriggerStay(Collider other)
	{
		OnShavedSkewer(other);
	}
	
	void OnShavedSkewer(Collider other)
	{
		// Contact while paused is ignored.
		if( !gameObject.activeInHierarchy || !enabled || _triggered || PauseManager.instance.isPaused ) return;
	
		if( other.CompareTag("Player") )
		{
			PlayerControl player = other.gameObject.GetComponent<PlayerControl>();
			if( player.IsAlive() )
			{	
				_triggered = true;
				
				AwardListener.UpdateAwardProgressWithDelta(10, 1);
				ComboMonitor.Instance.AddLink( new ComboChainLink(comboName) );
				
				Messenger.Invoke("SkewerComboTriggered");
			}
		}
	}
}
