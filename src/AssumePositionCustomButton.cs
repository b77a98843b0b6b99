/*
 * Clicking saves "custom" as the position preference, then adds the custom calibration screen.
 */
using UnityEngine;

public class AssumePositionCustomButton : ButtonBase
{
    protected override void _OnClick()
    {
        PlayerPrefs.SetString("positionPreference", "custom");
        ScreenManager.instance.AddScreen("UI_CustomCalibrationScreen", 0.3f);
    }
}
