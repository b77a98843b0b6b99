/*
 * Runs the tilt calibration screen. Start stores "custom" as the position preference, spawns a
 * player and a camera, remembers where the player started, and enables the player's control after
 * one second of real time. ResetPlayer moves the player back and broadcasts "recalibrate". When
 * this screen's GameScreen is exiting, the player is hidden; both spawned objects are destroyed
 * along with this one.
 */
using UnityEngine;
using System.Collections;

public class CalibrationScreenLogic : MonoBehaviour {

	public GameObject playerPrefab;
	public GameObject calibrationCameraPrefab;
	
	GameObject _player;
	GameObject _camera;
	
	Vector3 _origPos;
	
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString("positionPreference", "custom");
		
		_player = Instantiate(playerPrefab) as GameObject;
		// Control starts off so that the player stays still until WaitToEnable turns it on.
		_player.GetComponent<PlayerControlForCalibration>().enabled = false;
		_origPos = _player.transform.position;
		
		_camera = Instantiate(calibrationCameraPrefab) as GameObject;
		
		StartCoroutine(WaitToEnable(1));
	}
	
	void OnEnable() {
		Messenger<GameScreen>.AddListener("exitingGameScreen", OnScreenExit);
	}

	void OnDisable() {
		Messenger<GameScreen>.RemoveListener("exitingGameScreen", OnScreenExit);
	}
	
	void OnDestroy() {
		Destroy(_player);
		Destroy(_camera);
	}
	
	void OnScreenExit(GameScreen screen) {
		// "exitingGameScreen" is sent for any screen, so only this object's own GameScreen counts.
		if(screen == GetComponent<GameScreen>()) {
			_player.SetActive(false);
		}
	}
	
	void EnablePlayer() {
		_player.GetComponent<PlayerControlForCalibration>().enabled = true;
	}
	
	public void ResetPlayer() {
		_player.transform.position = _origPos;
		Messenger.Invoke("recalibrate");
	}
	
	IEnumerator WaitToEnable(int timeToWait) {
		// Real time since startup is used, so the wait does not depend on Time.timeScale.
		float timeToResume = Time.realtimeSinceStartup + timeToWait;
		while(Time.realtimeSinceStartup < timeToResume)
			yield return 0;
		
		EnablePlayer();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
