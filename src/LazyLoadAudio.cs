using UnityEngine;


//if audio manager prefab doesn't exist, create it

public class LazyLoadAudio : MonoBehaviour {

	public GameObject audioPrefab;
	
	void Awake() {
	
		// Only one audio manager is created. Later scenes find it by its "audioManager" tag.
		GameObject audioManager = GameObject.FindGameObjectWithTag( "audioManager" );
		if( audioManager == null ) {
			Instantiate( audioPrefab ); 
		}
	}
	
	void Start () {
	}

		
	void Update () {

	}
}
