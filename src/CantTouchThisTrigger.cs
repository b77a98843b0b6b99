/*
 * Accumulates frame time while the sibling PlayerControl is alive and not waiting on its
 * countdown, and turns itself off once that total exceeds maxTime, 120 seconds by default.
 */
using UnityEngine;

public class CantTouchThisTrigger : MonoBehaviour {

	public int thresholdCheck = 1;
	public int maxTime = 120;
	
	private PlayerControl _control;
	private float _timeElapsed;
	private float _nextCheckTime;

	// Use this for initialization
	void Start () {

		_control = gameObject.GetComponent<PlayerControl>();
		_timeElapsed = 0f;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if( !_control.waitingOnCountDown && _control.IsAlive() ) {
			_timeElapsed += Time.deltaTime;
			if( _timeElapsed > _nextCheckTime ) {
				_nextCheckTime = _timeElapsed + thresholdCheck;
			}
			
			if( _timeElapsed > maxTime ) {
				enabled = false;
			}
		}
	}
}
