using UnityEngine;

// LoopingTrigger is a class that fires an audio event over and over with a gap of silence in between.  Did I mention we fire an Audio event over and over??

public class LoopingTrigger : MonoBehaviour {

	public float offset;
	public float silenceGap;
	public string eventName;
	public bool ignoreTimeScale;
	
	private float _offsetLeft;
	private float _silenceLeft;

	void Start () {
		// Starting silence at zero makes the first play happen on the frame the offset runs out.
		_silenceLeft = 0f;
		_offsetLeft = offset;
	}
	
	void Update ()  {

		_offsetLeft -= getDelta();
			if ( _offsetLeft <= 0 ) {
			
			_offsetLeft = 0f;
			
			// Time is not carried over from the frame the offset ends. Silence only counts down
			// from the next frame's delta.
			_silenceLeft -= getDelta();
			if ( _silenceLeft <= 0f ) {
				TriggerAudio();
				_silenceLeft = silenceGap;
			}
		}
	}

	private void TriggerAudio() {
		Fabric.EventManager.Instance.PostEvent( eventName , Fabric.EventAction.PlaySound,  gameObject);
	}

	private float getDelta() {
		if ( ignoreTimeScale ) {
			// If ignoreTimeScale is true, Unity's deltaTime is used. Otherwise the time source is
			// TimeManager.deltaTime.
			return Time.deltaTime;
		}
		else {
			return TimeManager.deltaTime;
		}
	}
}
