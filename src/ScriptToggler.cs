using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ScriptTrigger {
	public GameObject targetObject;
	public MonoBehaviour targetScript;
	public float delay;
	public bool triggered;
	public int index;
	
	public bool animClipTrigger;
	public string animClipName;
	public int animClipIndex;
	
	public ScriptTrigger() {
		animClipIndex = 0;
		animClipName = string.Empty;
		animClipTrigger = false;
		
		index = 0;
		delay = 0;
		triggered = false;
		targetScript = null;
	}
}

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss Deaths/Script Toggler")]
public class ScriptToggler : MonoBehaviour {
	public List<ScriptTrigger> scripts;
	public bool ignoreTimescale;
	public bool isPausable;
	
	private float timeSpent;
	private IndependentTimeScale _timeScaler;

	// Use this for initialization
	void Start () {
		timeSpent = 0;
		
		if(ignoreTimescale) {
			_timeScaler = gameObject.GetComponent<IndependentTimeScale>();
			if(_timeScaler == null) {
				_timeScaler = gameObject.AddComponent<IndependentTimeScale>();
			}
		}
	}
	
	// resets everthing, in case object is pooled
	void OnEnable() {
		timeSpent = 0;
		foreach(ScriptTrigger go in scripts) {
			go.triggered = false;
		}
	}

	void Update () {

		// if we are set to pausable, and it's paused, return
		if(isPausable && PauseManager.instance.isPaused) {
			return;
		}
		
		float delta = TimeManager.deltaTime;
		
		if(ignoreTimescale) {
			// we need to use the unscaled time values to do this
			delta = _timeScaler.realTimeDelta;
		}
		
		timeSpent += delta;
		
		// see if the time has passed for the target 
		EnableScripts(timeSpent);
	}
	
	void EnableScripts(float elapsed) {
		foreach(ScriptTrigger helper in scripts) {
			// Each entry fires once per enable; OnEnable clears triggered so a pooled object
			// replays its timeline.
			if(elapsed >= helper.delay && !helper.triggered) {
				helper.triggered = true;
				
				if(helper.targetScript != null) {
					
					// check if we are turning it on and it's an animation clip, need to set parameters
					if(!helper.targetScript.enabled && helper.animClipTrigger) {
						PlayAnimClip playAnimClip = (PlayAnimClip)helper.targetScript;
						playAnimClip.selectedIndex = helper.animClipIndex;
						playAnimClip.animClipName = helper.animClipName;
					}
					
					// Flips the enabled state, so a script already enabled is switched off at its
					// delay.
					helper.targetScript.enabled = !helper.targetScript.enabled;
				}
			}
		}
	}
}
