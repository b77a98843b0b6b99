/*
 * Keeps a tier per GameType in PlayerPrefs under "Status_" plus the type name, defaulting to 1. An
 * "UpgradeTierStatus" message for this type asks AwardManager for the next tier, logs a
 * "reached_tier_" event and saves.
 */
using UnityEngine;

public class TierStatusComponent : MonoBehaviour {
	public GameType gameType;
	public int tier;

	// Use this for initialization
	void Awake () {
		// Removed again in OnDestroy.
		Messenger<GameType>.AddListener("UpgradeTierStatus", UpgradeTierStatus);
		tier = PlayerPrefs.GetInt("Status_" + gameType.ToString(), 1);
	
	}
	void Start(){
	
	}
	void OnEnable(){
	
	}
	void OnDestroy(){
		Messenger<GameType>.RemoveListener("UpgradeTierStatus", UpgradeTierStatus);
	}
	public void ResetStatus(){
		tier = 1;
		Save();
	}
	void UpgradeTierStatus(GameType gt){
		if(gt == this.gameType){
			UpgradeStatus();
		}
	}
	void UpgradeStatus(){
		tier = AwardManager.instance.NextTier(gameType, tier);
		SocialGamingManager.logEvent("reached_tier_" + tier, false);
		Save();
	}
		
	
	void Save(){
		PlayerPrefs.SetInt("Status_" + gameType.ToString(), tier);
	}
}
