using UnityEngine;

// A bit high level to say this is called OnEnterTriggerAudio... should be something cooler and more general

public class OnEnterTriggerAudio : MonoBehaviour {

	public string audioEventName;			// name of the audio event to trigger

	void Start () {
	}
	
	void Update () {
	}

	// when someone collides with us, play some audio
	void OnTriggerEnter( Collider other ) {

		// This plays for any collider entering, whatever its tag.
		Fabric.EventManager.Instance.PostEvent( audioEventName , Fabric.EventAction.PlaySound, gameObject);
	}

}
