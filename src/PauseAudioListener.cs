/*
 * Pauses and unpauses the named Fabric sound on this object in response to game pause messages,
 * subscribing only while enabled so a disabled component ignores them.
 */
using UnityEngine;

public class PauseAudioListener : MonoBehaviour {

	public string soundEventName;
	
	void OnEnable() {
		Messenger.AddListener( "GamePaused", OnPause );
		Messenger.AddListener( "GameUnpaused", Resume );
	}
	
	void OnDisable() {
		Messenger.RemoveListener( "GamePaused", OnPause );
		Messenger.RemoveListener( "GameUnpaused", Resume );	
	}

	void OnPause() 
	{
		Fabric.EventManager.Instance.PostEvent( soundEventName , Fabric.EventAction.PauseSound , gameObject );
	}
	
	void Resume() 
	{
		Fabric.EventManager.Instance.PostEvent( soundEventName , Fabric.EventAction.UnpauseSound , gameObject );
	}
}
