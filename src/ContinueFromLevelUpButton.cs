/*
 * Leaves the level-up screen. It re-reads the current tier, then either opens the weapon-unlock
 * screen for that tier's unlock or returns to the awards screen. Both new screens open after a 0.5
 * second delay, once this one has been popped.
 */
using UnityEngine;

public class ContinueFromLevelUpButton : ButtonBase {
	protected override void _OnClick () {
		Messenger.Invoke("ResetCamPosition");
		
		AwardMetaData md = gameObject.GetComponent<AwardMetaData>();
		// Read again here, because the level-up screen's Upgrade may have raised the tier since
		// the stored value was set.
		md.awardTier = AwardManager.instance.GetCurrentTier(md.gameType);
		
		UnlockWeaponType ut = AwardManager.instance.GetUnlockForTier(md.gameType, md.awardTier);
		ScreenManager.instance.PopScreen();
		if(ut != UnlockWeaponType.None) {
			GameObject newUnlockScreen = ScreenManager.instance.AddScreen("UI_UnlockWeaponScreen", 0.5f);
			
			WeaponCounterType counterType = GetUnlockType(ut);
			newUnlockScreen.GetComponent<UnlockAwardScreenLogic>().unlockType = counterType;
			newUnlockScreen.GetComponent<UnlockAwardScreenLogic>().currentGameType = md.gameType;
		}
		else {
			// Music level-up volume is reset only on the awards path; the unlock path's continue
			// button resets it later.
			Fabric.EventManager.Instance.SetParameter("music/all_themes", "LevelUpVolume", 0.0f);
			GameObject awardScreen = ScreenManager.instance.AddScreen("UI_AwardScreen", 0.5f);		

			AwardScreenLogic awardScr = awardScreen.GetComponent<AwardScreenLogic>();
			awardScr.gameType = md.gameType;
			awardScr.awardTier = md.awardTier;
		}
	}
	
	/// <summary>
	/// Maps an unlock to its weapon counter type.
	/// </summary>
	WeaponCounterType GetUnlockType(UnlockWeaponType weapon) {
		if(weapon == UnlockWeaponType.BrilliantDisguise)
			return WeaponCounterType.DotCostume;	
		else if(weapon == UnlockWeaponType.GoldenSpy)
			return WeaponCounterType.DeathLaser;	
		else if(weapon == UnlockWeaponType.LaserMace)
			return WeaponCounterType.Mace;	
		else if(weapon == UnlockWeaponType.PickyPunisher)
			return WeaponCounterType.MarkAndExecute;
		// Any other value, None included, falls back to Mace.
		return WeaponCounterType.Mace;
	}
}
