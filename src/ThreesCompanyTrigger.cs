using UnityEngine;

// threshold says what it has to hit
public class ThreesCompanyTrigger : MonoBehaviour {

	public int pointThreshold = 500000;
	
	private int _count;					// count for the evil.
	public static string _prefKey = "ThreesCompanyKey";
	
	void Start () {
		// The count of consecutive qualifying games is kept across sessions.
		_count = PlayerPrefs.GetInt( _prefKey, 0 );
	}
	
	void OnEnable() {
		Messenger<int>.AddListener( "scoredata_finalscore", OnEndGame );
		Messenger<int>.AddListener( "currentScore_int", OnScoreUpdate );
	}
	
	void OnDisable() { 
		Messenger<int>.RemoveListener( "scoredata_finalscore", OnEndGame );
		Messenger<int>.RemoveListener( "currentScore_int", OnScoreUpdate );
	}

		
	void OnScoreUpdate( int currentScore ) {
		
		// Reaching the threshold mid-game counts the game at once. After that, OnEndGame skips it
		// because the component is disabled.
		if ( currentScore >= pointThreshold && enabled ) {
			
			_count ++;
			Commit();
			enabled = false;
		}
	}

	// check on the end of the game that we are even enabled
	void OnEndGame( int finalScore ) {
		
		// if we are not enabled, we've already awarded, bail out.
		if( !enabled ) {
			return;
		}
		
		// if final score is below our threshold...
		if ( finalScore < pointThreshold ) {
			// bail and reset count since we did not achieve
			_count = 0;
			Debug.Log("reset three's company");    
		}
		else { 
			// increment since we made it over the threshold 
			_count ++;
			Debug.Log("incremented three's company: " + _count);
		}
		
		Commit();
		// After disabling, further score messages are ignored until the component is enabled
		// again.
		enabled = false;
	}
	
	// write to prefs, and update achievements.  This sucks arbitrarily hard.
	private void Commit () 
	{
		PlayerPrefs.SetInt( _prefKey, _count );
		
		/// if we didn't get the achievement, clear it out, otherwise write it.  
		if ( _count == 0 ) {		
			// A zero count clears the award's progress instead of reporting zero.
			AwardListener.ResetAward( 26 );				
		}
		else {
			AwardListener.UpdateAwardProgressAbsoluteValue( 26, _count );		
		}
	} 
	
	// Update is called once per frame
	void Update () {
	}
}
