using UnityEngine;
using System.Collections.Generic;

// WeaponOfChoiceTrigger watches the first three pickups spawned in the level, and keeps reporting score progress while at least two of them remain among the current pickups.

public class WeaponOfChoiceTrigger : MonoBehaviour {

	// all pickups on the level, regardless of type.  Maybe should be key (tag->count)
	private List<GameObject> _pickUps;	
	
	// the first three pickups for this level
	private List<GameObject> _initialThree;
	
	//flags as soon as the max is broken
	private bool _stillValid;
	
	public int thresholdScore = 50000;

	
	// Use this for initialization
	void Start () {
		_stillValid = true;
	}
	

	void OnEnable() {
		// reconstitute data
		_pickUps = new List<GameObject>();
		_initialThree = new List<GameObject>();
		
		Messenger<GameObject>.AddListener( "pickUp_created", OnPickUpSpawned );
		Messenger<GameObject>.AddListener( "pickUp_collected", OnPickUpCollected );
		// The final score and live score messages both feed the same award progress.
		Messenger<int>.AddListener( "scoredata_finalscore", OnScoreUpdate );
		Messenger<int>.AddListener( "currentScore_int", OnScoreUpdate );
	}
	
	void OnDisable() {
		Messenger<GameObject>.RemoveListener( "pickUp_created", OnPickUpSpawned );
		Messenger<GameObject>.RemoveListener( "pickUp_collected", OnPickUpCollected );
		Messenger<int>.RemoveListener( "scoredata_finalscore", OnScoreUpdate );
		Messenger<int>.RemoveListener( "currentScore_int", OnScoreUpdate );
	}
	
	void OnPickUpSpawned( GameObject obj ) {
		_pickUps.Add( obj );
		
		// track the initial three pickups.  
		if ( _pickUps.Count == 3 && _initialThree.Count == 0 ) {
			_initialThree.AddRange( _pickUps );
		}
		
		// if there are three pickups, verify that two of them are in the initial set 
		if ( _pickUps.Count == 3 ) {
			_stillValid = ValidatePickUps();
		}
	}
	
	// callback on pickup collected... could be ignored since we're counting spawns, but no one's too sure you know?
	void OnPickUpCollected( GameObject obj ) {
		// Removing an object that is not in the list has no effect.
		_pickUps.Remove( obj );
	}
	
	void OnScoreUpdate( int currentScore ) 
	{
		if( _stillValid )
		{
			AwardListener.UpdateAwardProgressAbsoluteValue( 27, currentScore );		
		}
	}

	private bool ValidatePickUps()
	{
		// check each of the initial pickups and verify that they are in the current pickups.  If we get 2 or more, this passes
		int similarPickUpCount = 0;
		// Objects are compared by reference. For example, if two of the initial three remain
		// alongside a new one, the count is 2 and the check passes.
		foreach( GameObject pickUp in _pickUps ) {
			if( _initialThree.Contains( pickUp ) ) {
				similarPickUpCount ++;
			}
		}
		
		// return true if we're still ttechnically winning
		return ( similarPickUpCount >= 2 );
	}
	
	// Update is called once per frame
	void Update () {
	}
}
