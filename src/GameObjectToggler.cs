using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss Deaths/Game Object Toggler")]
public class GameObjectToggler : MonoBehaviour {

	public List<GameObjectEnablerHelper> objects;
	public bool ignoreTimescale;
	public bool isPausable;
	
	private IndependentTimeScale _timeScaler;
	private float timeSpent;
	
	// Use this for initialization
	void Start () {
		timeSpent = 0f;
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
		foreach(GameObjectEnablerHelper helper in objects) {
			helper.triggered = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// if we are set to pausable, and it's paused, return
		if(isPausable && PauseManager.instance.isPaused) {
			return;
		}

		// With ignoreTimescale set, the unscaled delta replaces this, so the delays still run
		// while game time is slowed or stopped.
		float delta = TimeManager.deltaTime;
		
		if(ignoreTimescale) {
			// we need to use the unscaled time values to do this
			delta = _timeScaler.realTimeDelta;
		}

		timeSpent += delta;

		// see if the time has passed for the target 
		EnableObjects(timeSpent);
	}
	
	void EnableObjects(float elapsed) {
		
		// A helper fires once per enable: triggered stops a repeat, and OnEnable clears it so a
		// pooled object plays the whole sequence again.
		foreach(GameObjectEnablerHelper helper in objects) {
			if(elapsed >= helper.delay && !helper.triggered) {
				helper.triggered = true;

				if(helper.target != null) {
					// If they are set to be toggled, flip their activeSelf property
					// and then also reset all 2D animations
					bool wasAlreadyActive = helper.target.activeSelf;
					// This toggles rather than enables, so a target that starts active is switched
					// off at its delay.
					helper.target.SetActive(!helper.target.activeSelf);
						
					// reset 2d animations
					if(!wasAlreadyActive) { // it was being turned on, reset the anims
						// Only objects switched on get their sprites restarted, so they play from
						// the first frame rather than where they stopped.
						Reset2DAnimatedSprites(helper.target);
					}
				}
			}
		}
	}

	void Reset2DAnimatedSprites(GameObject target) {
		tk2dAnimatedSprite[] animSprites = target.GetComponentsInChildren<tk2dAnimatedSprite>();
		
		foreach(tk2dAnimatedSprite sprite in animSprites) {
			sprite.StopAndResetFrame();
			sprite.Play();
		}
	}
}
