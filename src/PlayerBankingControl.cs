/*
 * Each frame this reads the banking parameters that PlayerAnimControl wrote to the child Animator.
 * It then rolls this transform about its local x axis, either easing toward the left or right
 * limit or decaying back to level.
 */
using UnityEngine;

public class PlayerBankingControl : MonoBehaviour {
	
	public float maxLeftBankAngle = 40.0f;
	public float maxRightBankAngle = -40.0f;
	public float bankingSpeed = 30;

	private Animator _anim;
	private float _bankingExtent;
	// Use this for initialization
	void Start () {
		_bankingExtent = 0.0f;

		_anim = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!ShouldUpdate()) {
			return;
		}

		float forc = _anim.GetFloat("BankForce");
		int left = _anim.GetInteger("BankingDirection");
		float mag = _anim.GetFloat("TiltMagnitude");

		// The bank only builds while tilt magnitude is at least 1.1 and BankForce is non-zero.
		// Otherwise the angle loses 30 percent per frame, e.g. 10 → 7 → 4.9.
		if(mag >= 1.1f && forc != 0.0f) {
			if(left == 1) {
				// Example: bankingSpeed 30 and a deltaTime of 0.02 add 0.6 degrees per frame,
				// reaching the 40-degree cap after about 67 frames.
				_bankingExtent = _bankingExtent + (bankingSpeed) * TimeManager.deltaTime;
				if(_bankingExtent > maxLeftBankAngle) {
					_bankingExtent = maxLeftBankAngle;
				}
			} else if(left == 0) {
				_bankingExtent = _bankingExtent - (bankingSpeed) * TimeManager.deltaTime;
				if(_bankingExtent < maxRightBankAngle) {
					_bankingExtent = maxRightBankAngle;
				}
			} else {
				_bankingExtent *= 0.7f;
			}
		} else {
			_bankingExtent *= 0.7f;
		}
	

		Quaternion targetRotation = Quaternion.AngleAxis(_bankingExtent, new Vector3(1, 0, 0));


		transform.localRotation = targetRotation;
		
	}

	bool ShouldUpdate() {
		// Updates are skipped only while paused with an enabled Animator; a disabled Animator lets
		// banking run during pause.
		return !(_anim.enabled && TimeManager.isPaused);
	}
}
