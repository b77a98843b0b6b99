using UnityEngine;

/// <summary>
/// I hate this class.
/// too big a hammer for the job we need... 
/// </summary>
public class ThemeMusicResetter : MonoBehaviour {
	
	public GameObject themeResetterPrefab;
	
	/// <summary>
	/// The flag is static so it survives a scene load. The next ThemeMusicResetter to start uses it
	/// once and clears it.
	/// </summary>
	private static bool _resetOnStart = false;

	public static void ResetOnStart () {
		_resetOnStart = true;

	}

	// Use this for initialization
	void Start () {
		if ( _resetOnStart ) {
			Instantiate( themeResetterPrefab );
			_resetOnStart = false;
		}
	}
	
}
