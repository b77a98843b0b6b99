using UnityEngine;

/// <summary>
/// Pops the current screen and loads the "MainMenu" level.
/// </summary>
public class GameOverMainButton : ButtonBase {

	protected override void _OnClick ()
	{
		ScreenManager.instance.PopScreen();
		LoadScreenLogic.LoadLevel("MainMenu");
	}
}
