/*
 * Rewards the player for holding still. Once per-frame movement stays within anchorRadius for
 * longer than anchorSetTime, the current position becomes an anchor and time spent within
 * zenRadius of it accumulates. Each time that total reaches the current entry of zenTierTimes, a
 * link named from zenTierNames is added and the next tier is targeted. Leaving the zen radius or
 * any larger per-frame move resets everything. The monitor disables itself at Start when no
 * ComboMonitor exists.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerControl))]
public class ZenComboMonitor : BaseComboMonitor {
	public float anchorRadius = 0.2f;
	public float zenRadius = 0.5f;
	public float anchorSetTime = 1f;
	public float[] zenTierTimes;
	public string[] zenTierNames;
	
	PlayerControl _controller;
	Vector3 _anchorPos;
	float _anchorTime;
	bool _isAnchored;
	Vector3 _lastPos;
	
	int _currentTier;
	float _currentTierTime;
	bool _maxxedOut;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		_controller = gameObject.GetComponent<PlayerControl>();
        _lastPos = gameObject.transform.position;
        _currentTier = 0;
        _currentTierTime = 0f;
        _maxxedOut = false;
		if(ComboMonitor.Instance == null)
		{
			this.enabled = false;
		}
	}
	
	public void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(gameObject.transform.position, anchorRadius);
		
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere(gameObject.transform.position, zenRadius);
	}
	
	protected override void OnEnable() {
		base.OnEnable();
	}
	
	protected override void OnDisable() {
		base.OnDisable();
	}
	
	void Update() {
		if ( _controller.waitingOnCountDown ) {
			return;
		}
		
		Vector3 currentPos = gameObject.transform.position;
		
		// Compares against the previous frame, so this is a speed test: anchorRadius 0.2 at 60
		// frames per second allows about 12 units per second.
		float distSq = (currentPos - _lastPos).sqrMagnitude;
		if ( distSq <= anchorRadius * anchorRadius ) {
			_anchorTime += TimeManager.deltaTime;
			
			if ( _anchorTime > anchorSetTime && !_isAnchored ) {
				// we've been standing still long enough to be at anchor status
				_anchorPos = currentPos;
				_isAnchored = true;
			}
			
			if ( _isAnchored ) {
				// check to see if we've moved outisde of our anchor point
				float distToAnchorSq = (currentPos - _anchorPos).sqrMagnitude;
				if ( distToAnchorSq > zenRadius * zenRadius ) {
					ResetCombo();
				}
				else {
					// we've moved in the zen radius, tick up our time
					_currentTierTime += TimeManager.deltaTime;
                    // Award progress is reported in whole seconds of zen time.
                    AwardListener.UpdateAwardProgressAbsoluteValue( 20, (int)_currentTierTime );
                    AwardListener.UpdateAwardProgressAbsoluteValue( 33, (int)_currentTierTime );
					// _currentTierTime is not reset between tiers, so the tier times are
					// cumulative. Entries {5, 10} fire at 5 and 10 seconds of total zen time.
					if ( _currentTierTime >= zenTierTimes[_currentTier] ) {
						DoZenCombo();
					}
				}
			}
		}
		else {
			ResetCombo();
		}
				
		_lastPos = currentPos;
	}
	
	//reset our anchor
	void ResetCombo() {
		_anchorTime = 0;
		_isAnchored = false;
        _currentTierTime = 0;
        _currentTier = 0;
        _maxxedOut = false;
	}
	
	void DoZenCombo() {
        // After the last tier this is reached every frame and does nothing until ResetCombo clears
        // the flag.
        if(_maxxedOut) {
            return;
        }
		ComboMonitor.Instance.AddLink( new ComboChainLink(zenTierNames[_currentTier]) );
        _currentTier++;
        if(_currentTier >= zenTierTimes.Length) {
            _maxxedOut = true;
        }
        _currentTier = Mathf.Clamp(_currentTier, 0, zenTierTimes.Length - 1);
	}
}
