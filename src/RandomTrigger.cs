using UnityEngine;

// Random trigger 

public class RandomTrigger : MonoBehaviour {
	
	public float randomGapSecondsMax = 6f;		// max Time for random event to play
	public float randomGapSecondsMin = 3f;		// min Time for random plays
	public string eventName;					// audio event to play
	public GameObject objectToSilenceOn;		// optional Object whose activation will turn this script off

	private float _silenceLeft;		// how much Time (seconds) until we play an event
	
	void Start () 
	{
		// The first play is also randomised, so it never happens at the very start.
		_silenceLeft = Random.Range( randomGapSecondsMin, randomGapSecondsMax );
	}
	
	void Update () 
	{
		// if we have an objectToSilenceOn and it just turned on, turn us off.
		if( objectToSilenceOn != null && objectToSilenceOn.activeInHierarchy ) {
			// The rest of this frame still runs, so one last play can happen on the frame this
			// component disables itself.
			enabled = false;
		}
		
		// This uses TimeManager time, so a zero time scale holds the countdown.
		_silenceLeft -= TimeManager.deltaTime;
		if ( _silenceLeft <= 0 ) {
			TriggerAudio();
			// randomize time until start
			_silenceLeft = Random.Range( randomGapSecondsMin, randomGapSecondsMax );
		}
	}

	private void TriggerAudio() {
		Fabric.EventManager.Instance.PostEvent( eventName, Fabric.EventAction.PlaySound, gameObject );
	}
}
