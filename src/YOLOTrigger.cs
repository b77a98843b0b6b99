using UnityEngine;

// tracks the elapsed time on the "you only live once" achievement
public class YOLOTrigger : IgnoreTimeScale {

	public float disableTime = 120f;
	
	private float elapsedTime;
	
	// Use this for initialization
	void Start () {
		elapsedTime = 0f;
	}
	
	protected override void OnEnable() {
		// The base OnEnable must run first so the unscaled timer is set up.
		base.OnEnable();

		Messenger.AddListener( "PlayerRevived", OnPlayerRevive );
		Messenger.AddListener( "PlayerCrashedAndBurned", OnCrashNBurn );
	}
	
	void OnDisable() {
		Messenger.RemoveListener( "PlayerRevived", OnPlayerRevive );
		Messenger.RemoveListener( "PlayerCrashedAndBurned", OnCrashNBurn );
	}
	
	void OnCrashNBurn() {
		// A revive or a crash disables the component, so progress only counts for a life with
		// neither. Nothing shown turns it back on.
		enabled = false;
		elapsedTime = 0f;
	}
	
	void OnPlayerRevive() {
		enabled = false;
		elapsedTime = 0f;
	}
	
	void Update () {
		
		// check the other timer for unscaled time.
		UpdateRealTimeDelta();

		
		if( !PauseManager.instance.isPaused ) {
			// Progress is sent every frame, cut down to whole seconds, for two awards.
			elapsedTime += realTimeDelta;
			AwardListener.UpdateAwardProgressAbsoluteValue( 41, (int) elapsedTime );
			AwardListener.UpdateAwardProgressAbsoluteValue( 23, (int) elapsedTime ); // can't stop won't stop
		
			// if we've hit our target disable ourselves and we're good as gold!
			if( elapsedTime >= disableTime )
				enabled = false;
		}
	}

	
	// when the app comes back from being paused, reset the timer
	void OnApplicationPause( bool paused )
	{
		if( !paused ) {
			// Restarting the unscaled timer stops the time spent in the background from counting
			// as one huge frame.
			ResetTimer();
		}
			
	}
}
