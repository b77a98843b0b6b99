/*
 * Plays the weapon-unlock reveal. Start flashes whiteOut to white and back, plays the new-weapon
 * sound, spawns the weapon and letterbox prefabs at 0.5 seconds, and shows the continue button at
 * 3 seconds. The continue button sends "ContinueFromUnlock", which plays the letterbox outro and
 * destroys both spawned objects. The flash tween is kept after it ends and is removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UnlockAwardScreenLogic : MonoBehaviour {
	
	public GameObject continueButton;
	public GameObject letterboxPrefab;
	public UISprite whiteOut;
	
	public WeaponCounterType unlockType;
	
	[Serializable]
	public class UnlockableWeaponEntry {
		[SerializeField]
		public WeaponCounterType weapon;
		
		[SerializeField]
		public GameObject unlockPrefab;
	}
	
	public UnlockableWeaponEntry[] switcher;
	
	[HideInInspector]
	public GameType currentGameType;
	
	GoTween _whiteOutPong;

	GameObject _letterBox;
	GameObject _unlock;

	// Use this for initialization
	void Start () {
		ColorTweenProperty prop = new ColorTweenProperty("color", Color.white);
		GoTweenConfig config = new GoTweenConfig();
		config.addTweenProperty(prop);
		config.setEaseType(GoEaseType.Linear);
		// Two ping-pong iterations of 0.5 seconds each: white is reached at 0.5 seconds and
		// cleared at 1.0 second.
		config.setIterations(2, GoLoopType.PingPong);
		
		_whiteOutPong = new GoTween(whiteOut, 0.5f, config);
		_whiteOutPong.autoRemoveOnComplete = false;
		
		Go.addTween(_whiteOutPong);
		
		Fabric.EventManager.Instance.PostEvent("ui/new_weapon", Fabric.EventAction.PlaySound, gameObject);
		
		// Timed to the fully white moment, so the spawn is hidden by the flash.
		Invoke("SpawnPrefabs", 0.5f);
		
		Invoke("EnableContinue", 3.0f);
	}
	
	void OnDestroy() {
		Go.removeTween(_whiteOutPong);
	}
	
	void OnEnable() {
		Messenger.AddListener("ContinueFromUnlock", OnTappedContinue);
	}

	void OnDisable() {
		Messenger.RemoveListener("ContinueFromUnlock", OnTappedContinue);
	}
	
	void EnableContinue() {
		// Passes the game type on so that the button reopens the matching awards screen.
		continueButton.GetComponent<TapToContinueUnlockButton>().gameType = currentGameType;
		continueButton.SetActive(true);
	}
	
	void OnTappedContinue() {
		_letterBox.animation.Play("unlockLetterbox_outro");
		// The weapon goes first, at 0.33 seconds, and the letterbox at 1 second, leaving the outro
		// time to play.
		Destroy(_unlock, 0.33f);
		Destroy(_letterBox, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SpawnPrefabs() {
		GameObject prefab = GetPrefab(unlockType);
	
		_unlock = Instantiate(prefab) as GameObject;	
		_letterBox = Instantiate(letterboxPrefab) as GameObject;	
		
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		// The enum name is sent as the logged weapon parameter.
		parameters.Add("weapon", unlockType.ToString());
		
		SocialGamingManager.logEventWithParameters("weapon_unlocked", parameters);
	}
	
	/// <summary>
	/// Returns the first entry for that weapon, or null when no entry matches.
	/// </summary>
	GameObject GetPrefab(WeaponCounterType unlockType) {
		foreach(UnlockableWeaponEntry entry in switcher) {
			if(entry.weapon == unlockType) {
				return entry.unlockPrefab;
			}
		}
		
		return null;
	}
}
