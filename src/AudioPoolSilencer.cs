using UnityEngine;

/// <summary>
/// This is a horrific hack to get around sounds playing too fast at the start and then choking.  
/// Basically on the start of a level we want to mute the sfx controller for a split second while the whole audiopooling system waits to start up
/// and then allow sfx to play again afterwards.
/// </summary>

public class AudioPoolSilencer : MonoBehaviour {

	public GameObject sfxChild;
	public int[] levelsToDisableOn;

	#region Unity lifecycle methods
	/// <summary>
	/// we listen on awake so we mute right before a level loads
	/// </summary>
	void Awake() {

		// The listener is added in Awake so the mute happens before the next level loads. It is
		// never removed.
		Messenger.AddListener("AboutToLoadLevel", DisableSFX);
	}

	/// <summary>
	/// we mute again on start 
	/// </summary>
	void Start () {
		DisableSFX();
		// A short unmute delay on first start. Reloads of listed levels use a longer one-second
		// delay.
		Invoke("TurnOnSFX", .05f);
	}

	/// <summary>
	/// Called if we are in a level whose ID is in our array and we are restarted
	/// </summary>
	void OnLevelWasLoaded( int level ) {
	
		bool disable = false;
		// If levelsToDisableOn is empty, or the level is not in it, the reload leaves sfx alone.
		foreach (int levelToDisable in levelsToDisableOn) {
			if ( levelToDisable == level ) {
				disable = true;
				break;	
			} 
		}

		if( disable ) {
			DisableSFX();
			Invoke("TurnOnSFX", 1f);		
		}
	}
	#endregion
	
	#region Helper Methods 
	/// <summary>
	/// Disables the sfx by turning down the volume and shutting the sfx object off entirely
	/// </summary>
	void DisableSFX() {
		
		Fabric.EventManager.Instance.PostEvent( "volumeSFX_silencer", Fabric.EventAction.SetVolume, 0f, gameObject);
		sfxChild.SetActive(false);
	}
	
	/// <summary>
	/// Turns sfx back on, allowing say FX to play.  Uses saved preferences
	/// </summary>
	void TurnOnSFX() {
			
		float sfxVolume = AudioVolumeSetup.GetSFXVolume();
		Fabric.EventManager.Instance.PostEvent( "volumeSFX_silencer",  Fabric.EventAction.SetVolume, sfxVolume, gameObject);
		sfxChild.SetActive(true);
		// After the first unmute the component disables itself. OnLevelWasLoaded and the message
		// listener can still call DisableSFX.
		enabled = false;
	}
	#endregion
}
