using UnityEngine;
using System.Collections.Generic;


public class WallRiderData {
	public Vector3 enterPoint;
	public Vector3 exitPoint;
	public GameObject wall;
	public float distanceSquared;
}

/// <summary>
/// Tracks a chain of overlapping wall rides and awards one combo link per distance tier crossed,
/// until the last tier is reached.
/// </summary>
public class WallRiderComboMonitor : BaseComboMonitor {
	public float[] distanceTiers;
	public string[] tierNames;
	
	List<WallRiderData> _ridingData;
	int _rideCount;
    GameObject _player;
    int _currentTier;
    bool _maxxedOut;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
		
		_ridingData = new List<WallRiderData>();
        _currentTier = 0;
        _maxxedOut = false;
	}
	
	protected override void OnEnable() {
		base.OnEnable();
		Messenger<GameObject, GameObject>.AddListener( "StartWallRide", OnStartWallRide );
		Messenger<GameObject, GameObject>.AddListener( "EndWallRide", OnEndWallRide );
	}
	
	protected override void OnDisable() {
		base.OnDisable();
		Messenger<GameObject, GameObject>.RemoveListener( "StartWallRide", OnStartWallRide );
		Messenger<GameObject, GameObject>.RemoveListener( "EndWallRide", OnEndWallRide );
	}
	
	void OnStartWallRide( GameObject wall, GameObject player ) {
        _player = player;
		WallRiderData wallData = new WallRiderData();
		wallData.wall = wall;
		wallData.enterPoint = player.transform.position;
		_ridingData.Add( wallData );
		// Rides can overlap on several walls at once, so the chain only ends when every started
		// ride has also ended.
		_rideCount++;
	}
	
	void OnEndWallRide( GameObject wall, GameObject player ) {
        _player = player;
		// The latest ride on this wall is used, since the same wall may appear more than once in
		// the chain.
		WallRiderData wallData = GetWallData( wall );
		if ( wallData != null ) {
			wallData.exitPoint = player.transform.position;
			wallData.distanceSquared = (wallData.enterPoint - wallData.exitPoint).sqrMagnitude;
		}
		
		_rideCount--;
		if ( _rideCount == 0 ) {
			EndWallRide();
		}
	}
	
	WallRiderData GetWallData( GameObject wall ) {
		return _ridingData.FindLast( x => x.wall == wall );
	}
	
	void EndWallRide() {
		_ridingData.Clear();
        _currentTier = 0;
        _maxxedOut = false;
	}
	
	void Update() {
		// check the total distance we've rode
		if ( _rideCount > 0 && _player != null ) {
			// The last entry is the ride still in progress; earlier entries contribute their
			// finished squared lengths.
			WallRiderData data = _ridingData[_ridingData.Count - 1];
			Vector3 entryPoint = data.enterPoint;
			Vector3 myCurrentPosition = _player.transform.position;
			// Squared lengths are summed, not real distances, so two legs of 3 and 4 give 25,
			// compared against a tier of 5 squared.
			float distSq = (entryPoint - myCurrentPosition).sqrMagnitude;
			
			for ( int i = 0; i < _ridingData.Count - 1; ++i ) {
				WallRiderData wallData = _ridingData[i];
				distSq += wallData.distanceSquared;
			}
			
			float currentTier = distanceTiers[_currentTier];
			// Only one tier can be awarded per frame, even if the distance already passes several.
			if ( distSq > currentTier * currentTier && !_maxxedOut) {
				AddToCombo();
			}
		}
	}

    void AddToCombo() {
        ComboMonitor.Instance.AddLink( new ComboChainLink( tierNames[_currentTier] ) );
        if(_currentTier == 1) {
            AwardListener.UnlockAward( 45 );
        }
        _currentTier++;
        if(_currentTier >= distanceTiers.Length) {
            _maxxedOut = true;
        }
        // The index is kept in range so the lookup above stays valid after the final tier; the
        // maxed flag stops further awards.
        _currentTier = Mathf.Clamp( _currentTier, 0, distanceTiers.Length - 1 );
    }
}
