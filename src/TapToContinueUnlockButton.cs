using UnityEngine;

/// <summary>
/// Resets the level-up music volume, tells the unlock screen to play its outro, pops the screen and
/// reopens the awards screen for gameType after one second.
/// </summary>
public class TapToContinueUnlockButton : ButtonBase {

	public GameType gameType;
	
	protected override void _OnClick () {

		Fabric.EventManager.Instance.SetParameter("music/all_themes", "LevelUpVolume", 0.0f);
		Messenger.Invoke("ContinueFromUnlock");
		ScreenManager.instance.PopScreen();
		AwardScreenLogic.ShowAwardsScreen(1.0f, gameType);
	}
}
