/*
 * Plays the configured Fabric event on this object when PlayFabricSound is called.
 */
using UnityEngine;

public class BasicAudioTrigger : MonoBehaviour {


	public string eventName;
	public void PlayFabricSound() {
		Fabric.EventManager.Instance.PostEvent( eventName , Fabric.EventAction.PlaySound,  gameObject);
	}
}
