using UnityEngine;

// simple class that disables a class after a delay.
public class ScriptDisabler : MonoBehaviour {
	public MonoBehaviour targetScript;
	public float delay = 0;
	
	private bool triggered;
	private float timeLeft;
	
	// Use this for initialization
	void Start () {
		// The countdown starts in Start, not OnEnable, so re-enabling does not restart it.
		timeLeft = delay;
		triggered = false;
	}
	
	// Update is called once per frame
	void Update () {
		timeLeft -= TimeManager.deltaTime;
		
		// Disables the target once; triggered stops later frames from disabling it again.
		if(timeLeft <= 0 && !triggered) {
			triggered = true;
			targetScript.enabled = false;
		}
	}
}
