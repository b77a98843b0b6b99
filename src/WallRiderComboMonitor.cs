/*
 * Tracks how far the player rides along walls and adds a combo link each time the total passes the
 * current entry of distanceTiers. StartWallRide and EndWallRide messages, heard only while
 * enabled, record an entry point per wall and the straight-line length when that ride ends.
 * _rideCount counts rides in progress; when it returns to zero, all records and the tier reset.
 * tierNames needs at least as many entries as distanceTiers.
 */
using UnityEngine;
using System.Collections.Generic;


public class WallRiderData {
	public Vector3 enterPoint;
	public Vector3 exitPoint;
	public GameObject wall;
	public float distance;
	public bool ended;
}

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
		_rideCount++;
	}
	
	void OnEndWallRide( GameObject wall, GameObject player ) {
        _player = player;
		WallRiderData wallData = GetWallData( wall );
		if ( wallData != null ) {
			wallData.exitPoint = player.transform.position;
			wallData.distance = (wallData.enterPoint - wallData.exitPoint).magnitude;
			wallData.ended = true;
		}
		
		// Decrements even when no record matched. Overlapping rides on several walls form one
		// chain that ends only when the last ride ends.
		_rideCount--;
		if ( _rideCount == 0 ) {
			EndWallRide();
		}
	}
	
	WallRiderData GetWallData( GameObject wall ) {
		// FindLast picks the newest record when a wall is ridden more than once in a chain.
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
			// The latest ride not yet ended is the one in progress; the others contribute their
			// finished lengths.
			WallRiderData data = _ridingData.FindLast( x => !x.ended );
			Vector3 entryPoint = data.enterPoint;
			Vector3 myCurrentPosition = _player.transform.position;
			// Real lengths are summed, so two legs of 3 and 4 give 7, compared against a tier of 7.
			float dist = (entryPoint - myCurrentPosition).magnitude;
			
			for ( int i = 0; i < _ridingData.Count; ++i ) {
				WallRiderData wallData = _ridingData[i];
				if ( wallData != data ) dist += wallData.distance;
			}
			
			// At most one tier is awarded per frame.
			float tierDistance = distanceTiers[_currentTier];
			if ( dist > tierDistance && !_maxxedOut) {
				AddToCombo();
			}
		}
	}

    void AddToCombo() {
        ComboMonitor.Instance.AddLink( new ComboChainLink( tierNames[_currentTier] ) );
        // Index 1 is the second tier, so passing it unlocks award 45.
        if(_currentTier == 1) {
            AwardListener.UnlockAward( 45 );
        }
        _currentTier++;
        if(_currentTier >= distanceTiers.Length) {
            _maxxedOut = true;
        }
        // With 3 tiers, the third link pushes the index to 3, which sets _maxxedOut and clamps the
        // index back to 2. No further links come until the chain ends.
        _currentTier = Mathf.Clamp( _currentTier, 0, distanceTiers.Length - 1 );
    }
}
