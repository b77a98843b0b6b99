/*
 * Sets up the awards screen for one game type and tier. It fills in the tier labels, the
 * next-weapon line and the unlocked/total count from AwardManager. It then broadcasts
 * "SetAwardMetaData" so that level-up listeners can build their displays. ShowAwardsScreen opens
 * the screen and sets gameType and awardTier after AddScreen returns; Start runs later, so
 * SetupTierData sees those values.
 */
using UnityEngine;


public class AwardScreenLogic : MonoBehaviour {

	public UILabel tierLabel;
	public UILabel tierNameLabel;
	public UILabel nextWeaponLabel;
	public UILabel totalProgressLabel;
	public GameObject nextWeaponContainer;

	public GameType gameType;
	public int awardTier = 1;
	
	// Use this for initialization
	void Start () {
		SetupTierData();
		Messenger.Invoke("awardScreenEntered");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SetupTierData() {
		tierLabel.text = "Level " + awardTier;
		tierNameLabel.text = AwardManager.instance.GetTierName(gameType, awardTier);
		
		int nextWeaponUnlockTier = AwardManager.instance.GetNextWeaponUnlockTier(gameType, awardTier);
		nextWeaponLabel.text = "New Weapon at Level " + nextWeaponUnlockTier;

		// A next unlock tier of zero means no weapon is left to announce, so the whole line is
		// hidden.
		if(nextWeaponUnlockTier == 0) {
			nextWeaponContainer.SetActive(false);
			nextWeaponLabel.gameObject.SetActive(false);
		}
			
		totalProgressLabel.text = AwardManager.instance.GetTotalUnlockedAwards(gameType) + "/" + AwardManager.instance.GetTotalAwards(gameType);
		
		// Received by LevelUpScreenLogic and LevelUpSlotFiller.
		Messenger<GameType, int>.Invoke("SetAwardMetaData", gameType, awardTier);
	}
	
	public static void ShowAwardsScreen(float delay, GameType gameTypeToLoad) {
		GameObject newScreen = ScreenManager.instance.AddScreen("UI_AwardScreen", delay);
		AwardScreenLogic awardScr = newScreen.GetComponent<AwardScreenLogic>();
		awardScr.gameType = gameTypeToLoad;
		// Uses the player's current tier, not the field's default of 1.
		awardScr.awardTier = AwardManager.instance.GetCurrentTier(gameTypeToLoad);
	}
}
