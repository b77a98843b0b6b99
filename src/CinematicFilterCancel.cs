using UnityEngine;

// Used for the lose game screen
public class CinematicFilterCancel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Turns the filter off once on entering the screen, then stops this script from running
		// further.
		CinematicFilter.SetCinematicFilter(false);
		this.enabled = false;
	}
	
}
