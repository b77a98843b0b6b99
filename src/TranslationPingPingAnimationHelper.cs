using UnityEngine;

[ AddComponentMenu( "SYVEVO/Tilt to Live 2/Animation Helpers/Translation Ping Pong Animation Helper" ) ]
public class TranslationPingPingAnimationHelper : MonoBehaviour
{
	public float delayUntilStart = 0f;
	
	public Vector3 	pointA;		// position in the parent's space of the first point (not local coordinates, but the coordinate that we want)
	public Vector3 	pointB;		// position in the parent's space of the second point (not local coordinates, but the coordinate that we want)
	public float   	aToBtime = 1.0f;			// time in seconds that should be spent animating from point A to point B
	public float   	bToAtime = 1.0f;			// time in seconds that should be spent animating from point B to point A
	public float   	pointAArrivalWaitTime = 0.5f;			// time in seconds that should be spend hanging out at point A
	public float   	pointBArrivalWaitTime = 0.5f;			// time in seconds that should be spend hanging out at point B
	public bool  	ignoreTimeScale = false;	// a debug control for if the animation should pay attention to time scale changes
	
	public iTween.EaseType 	aToBEaseCurve = iTween.EaseType.linear;	// the animation curve to use when moving from point A to point B
	public iTween.EaseType 	bToAEaseCurve = iTween.EaseType.linear;	// the animation curve to use when moving from point B to point A
	
	public string	startingTweenCallback = string.Empty;	// callback for when we start a tween
	public string	finishedABCallback = string.Empty;		// callback for when we finish a tween from A to B
	public string	finishedBACallback = string.Empty;		// callback for when we finish a tween from B back to A
	
	
	[ HideInInspector ]	
	public bool 	_editorInitialized = false;	// how we know if we've called assigned a value to pointA and pointB yet
	
	private Vector3	globalPointA; // the parent-space coordinates of point A;  cut down on garbage by storing and not recalculating
	private Vector3	globalPointB; // the parent-space coordinates of point B;
	
	bool _startOnResume = false;
	
	
	void Awake  ()
	{
		// pointA and pointB are offsets from this object's own transform. They are converted once
		// into the parent's local space because every tween runs with "islocal" true. The
		// conversion uses the transform as it is in Awake, so later moves of the object do not
		// shift the endpoints.
		globalPointA = GetLocalPoint( pointA );
		globalPointB = GetLocalPoint( pointB );
		// Snaps to point A first so that the first tween, which goes to B, starts from A.
		gameObject.transform.localPosition = globalPointA;
	}
	
	void Start ()
	{ 
		_startOnResume = false;
		// While the game time scale is zero the first tween is not started. Update starts it once
		// time runs again.
		if ( TimeManager.timeScale >= float.Epsilon )
		{
			// The first leg uses delayUntilStart as its delay. Later legs use the arrival wait
			// times instead.
			iTween.MoveTo( gameObject, iTween.Hash( "position", globalPointB, "time", aToBtime, "easetype", aToBEaseCurve, "oncomplete", "FinishedAB", "oncompletetarget", gameObject, "islocal", true, "delay", delayUntilStart, "ignoretimescale", ignoreTimeScale ) );	// move our block between two points
			DoMoveToCallback();
		}
		else
		{
			_startOnResume = true;
		}
	}
	
	void OnDisable()
	{
		// Pausing rather than stopping the tween keeps the oncomplete chain alive, so OnEnable can
		// resume it.
		iTween.Pause( gameObject );
	}

	void OnEnable()
	{
		iTween.Resume( gameObject );
	}

	// DoMoveToCallback fires the callback that we've been given
	private void DoMoveToCallback()
	{
		if ( !string.IsNullOrEmpty( startingTweenCallback )  )
		{
			gameObject.SendMessage( startingTweenCallback, SendMessageOptions.DontRequireReceiver );
		}
	}

	// DoABCallback fires the callback that we've been given
	private void DoABCallback()
	{
		if ( !string.IsNullOrEmpty( finishedABCallback ) )
		{
			gameObject.SendMessage( finishedABCallback, SendMessageOptions.DontRequireReceiver );
		}
	}

	// DOBACallback fires the callback that we've been given
	private void DOBACallback()
	{
		if ( !string.IsNullOrEmpty( finishedBACallback ) )
		{
			gameObject.SendMessage( finishedBACallback, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	// OnDrawGizmos helps us to visualize where we're going to be animating around in Unity
	void OnDrawGizmos () 
	{ 
		// The gizmos read the raw inspector offsets through this transform, so in edit mode they
		// show the same points Awake will compute.
		Vector3 pointAWorld = gameObject.transform.TransformPoint( pointA );
		Vector3 pointBWorld = gameObject.transform.TransformPoint( pointB );
		
		Gizmos.color = Color.red;
		Gizmos.DrawSphere( pointAWorld, 0.1f );
		Gizmos.color = Color.green;
		Gizmos.DrawSphere( pointBWorld, 0.1f );
	}
	
	void Update()
	{
		// This must stay in step with Start's MoveTo call. If the hash differs, a delayed start
		// would animate differently from a normal one.
		if ( _startOnResume && TimeManager.timeScale >= float.Epsilon )
		{
			iTween.MoveTo( gameObject, iTween.Hash( "position", globalPointB, "time", aToBtime, "easetype", aToBEaseCurve, "oncomplete", "FinishedAB", "oncompletetarget", gameObject, "islocal", true, "delay", delayUntilStart, "ignoretimescale", ignoreTimeScale ) );	// move our block between two points
			_startOnResume = false;
			DoMoveToCallback();
		}
	}
	
	// FinishedAB is a callback that is called when we're done moving from A to B
	void FinishedAB () 
	{ 
		// The delay here is the wait at B, since this tween begins on arrival at B.
		iTween.MoveTo( gameObject, iTween.Hash( "position", globalPointA, "time", bToAtime, "easetype", bToAEaseCurve, "oncomplete", "FinishedBA", "oncompletetarget", gameObject, "delay", pointBArrivalWaitTime, "islocal", true, "ignoretimescale", ignoreTimeScale ) );	// move our block between two points
		DoMoveToCallback();
		DoABCallback();
	}

	// FinishedBA is a callback that is called when we're done moving from B back to A
	void FinishedBA () 
	{ 
		// The delay here is the wait at A before heading back to B.
		iTween.MoveTo( gameObject, iTween.Hash( "position", globalPointB, "time", aToBtime, "easetype", aToBEaseCurve, "oncomplete", "FinishedAB", "oncompletetarget", gameObject, "delay", pointAArrivalWaitTime, "islocal", true, "ignoretimescale", ignoreTimeScale ) );	// move our block between two points
		DoMoveToCallback();
		DOBACallback();
	}
	
	// GetGlobalPoint converts between the local, "parent" space we're being asked for in the inspector to a true, global, world position that the objects are located at
	private Vector3 GetGlobalPoint( Vector3 point )
	{
		return gameObject.transform.TransformPoint( point );
	}
	
	// GetLocalPoint converts between the local, "global" space we're being asked for in the inspector to a true, local position that the objects are located at
	private Vector3 GetLocalPoint( Vector3 point )
	{
		if ( gameObject.transform.parent != null )
		{
			return gameObject.transform.parent.InverseTransformPoint( GetGlobalPoint ( point ) );
		}
		else 
		{
			return GetGlobalPoint( point );
		}
	}
}
