using UnityEngine;

/// <summary>
/// Attach this script to an object, and provide another script that has an enable member variable, which toggles. The enabled status of the other script will be used as an indicator to start 
/// and stop a specified audio event audioEvent
/// </summary>
public class MonitorActivityTrigger : MonoBehaviour {
	
	public MonoBehaviour scriptToMonitor;
	public string audioEvent;
	
	private bool _scriptStatus;
	private bool _playing;


	void Awake() {
		// scriptToMonitor must be assigned before Awake, or this line throws.
		_scriptStatus = scriptToMonitor.enabled;
		// the sound follows the monitored script from the start
		_playing = _scriptStatus;
		ToggleSound( _playing );
	}

	void Start () {
	}


	void Update () {
		// if the monitored script changed state, toggle the sound
		if ( scriptToMonitor.enabled != _scriptStatus ) {
			_playing = !_playing;
			ToggleSound( _playing );
			_scriptStatus = scriptToMonitor.enabled;
		}
	}
	
	private void ToggleSound( bool on ) {
		if ( on ) {
			StartSound();				
		}
		else {
			StopSound();
		}
	}
	
	private void StartSound() {
		Fabric.EventManager.Instance.PostEvent( audioEvent , Fabric.EventAction.PlaySound,  gameObject);
	}

	private void StopSound() {
		Fabric.EventManager.Instance.PostEvent( audioEvent , Fabric.EventAction.StopSound,  gameObject);
	}

}
