/*
 * Each physics step turns the player's heading into three Animator parameters: BankingDirection
 * from GameUtils.IsLeft2D, TiltMagnitude as the heading length, and BankForce as the cosine
 * between the heading and the object's rotated right axis. The heading comes from a PlayerControl
 * on this object, or from a PlayerControlForCalibration when there is none, with Vector3.right as
 * the fallback. PlayerBankingControl reads these parameters back, so the Animator carries the
 * values between the two. Play is a coroutine that can run a legacy Animation clip on real time
 * instead of scaled time.
 */
using System;
using UnityEngine;
using System.Collections;

public class PlayerAnimControl : MonoBehaviour
{
	public Animator animator;

	PlayerControl tiltController;
	PlayerControlForCalibration calibrationController;

	float accelAnimVal;

	bool lastHovering;

	Vector3 lastPosition;
	private float velocity;
	private float lastRotation;
	
	void Start ()
	{
		tiltController = GetComponent<PlayerControl>();

		// The calibration controller is looked up only when no PlayerControl exists, so
		// getLastHeading always prefers the tilt controller.
		if(tiltController == null)
		{
			calibrationController = GetComponent<PlayerControlForCalibration>();
		}
	}

	void FixedUpdate(){
		if(!ShouldUpdate()) {
			return;
		}

		Vector3 pos = gameObject.transform.position;

		float mag = getLastHeading().magnitude;
		velocity = (lastPosition - pos).magnitude;

		Vector3 lastHeading = getLastHeading();
		Vector3 headingPoint = pos + lastHeading;
		Vector3 dir = gameObject.transform.rotation * Vector3.right;
		int left = GameUtils.IsLeft2D(headingPoint,pos,pos+dir);
		Debug.DrawRay(pos,lastHeading.normalized * 6.0f);
		Debug.DrawRay(pos,dir * 6.0f);
		// Both vectors are normalized, so BankForce runs from -1 to 1 and is 0 when the heading is
		// perpendicular to the right axis.
		float forc = Vector3.Dot(lastHeading.normalized,dir.normalized);
		lastPosition = pos;

		animator.SetInteger("BankingDirection", left);
		animator.SetFloat("TiltMagnitude", mag);
		animator.SetFloat("BankForce",forc);

	}

	bool ShouldUpdate() {
		// Only the tilt controller respects pause; with just a calibration controller, the
		// parameters keep updating while paused.
		if(tiltController != null && TimeManager.isPaused) {
			return false;
		}

		return true;
	}

	Vector3 getLastHeading() {

		if(tiltController != null) {
			return tiltController.lastHeading;
		} else if(calibrationController != null) {
			return calibrationController.lastHeading;
		}

		return Vector3.right;
	}

	IEnumerator Play(Animation animation, String clipName,bool useTimeScale, Action onComplete )
	{
		// On this path, progress advances by differences in realtimeSinceStartup and the clip is
		// sampled by hand each frame, so it keeps moving when scaled time is stopped. Example: a 2
		// s clip with 0.5 s of progress gets normalizedTime 0.25.
		if(!useTimeScale)
		{
			AnimationState _currState = animation[clipName];
			bool isPlaying = true;
			float _startTime = 0;
			float _progressTime = 0;
			float _timeAtLastFrame = 0;
			float _timeAtCurrentFrame = 0;
			float deltaTime = 0;
			
			animation.Play(clipName); 
			_timeAtLastFrame = Time.realtimeSinceStartup;
			
			while(isPlaying){
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;
				
				_progressTime += deltaTime; 
				_currState.normalizedTime = _progressTime / _currState.length ;
				animation.Sample();
				
				if (_progressTime >= _currState.length){
					// Loop clips reset their progress and never finish; other wrap modes stop once
					// the full length has elapsed.
					if (_currState.wrapMode != WrapMode.Loop){
						isPlaying = false;
						
					}else{        
						_progressTime = 0.0f;
					}
				}
				
				yield return new WaitForEndOfFrame();
			}
			
			yield return null;
			
			// onComplete is invoked only on this unscaled path, one frame after the clip ends.
			if(onComplete!=null)
				onComplete();
		}
		else
		{
			animation.Play(clipName);
		}
	}
}
