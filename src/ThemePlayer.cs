using UnityEngine;

// Everything about this sucks (but not as much as it did back when it worked via [RPC] calls).
public class ThemePlayer : MonoBehaviour {

	public string[] themesToPlay;
	
	public bool dontDestroyOnLoad;

	void Start () {
	
		if ( dontDestroyOnLoad ) {
			// This must run before PlayThemes so that the posting object outlives the scene
			// change.
			DontDestroyOnLoad( gameObject );
		} 
		PlayThemes();
	}
	
	private void PlayThemes() {

		foreach ( string name in themesToPlay ) {
			Fabric.EventManager.Instance.PostEvent( name , Fabric.EventAction.PlaySound,  gameObject);
		}
	}

	void Update () {
	}
}
