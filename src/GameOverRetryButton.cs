using UnityEngine;

/// <summary>
/// Logs a retry event, pops the screen and reloads the level that is currently loaded.
/// </summary>
public class GameOverRetryButton : ButtonBase {
	protected override void _OnClick ()
	{
		SocialGamingManager.logEvent("retry_clicked");
		ScreenManager.instance.PopScreen();
		LoadScreenLogic.LoadLevel(Application.loadedLevelName);
	}
}
