/*
 * Clicking logs an event named after the saved preference, such as "calibration_topdown". It then
 * resets the theme music, pops the current screen and loads UIState's level.
 */
using UnityEngine;

public class AssumePositionStartButton : ButtonBase
{
    protected override void _OnClick()
    {
        string positionPref = PlayerPrefs.GetString("positionPreference", "regular");
        SocialGamingManager.logEvent("calibration_" + positionPref, false);

        ThemeMusicResetter.ResetOnStart();
        ScreenManager.instance.PopScreen();
        LoadScreenLogic.LoadLevel(UIState.Instance.LevelToLoad);
    }
}
