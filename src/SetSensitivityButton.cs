using UnityEngine;

/// <summary>
/// Saves the slider value as the tilt sensitivity and pops the screen.
/// </summary>
public class SetSensitivityButton : ButtonBase
{
	public UISlider slider;

	protected override void _OnClick ()
	{
		TiltSensitivitySetting.SetTiltSetting(slider.sliderValue);
		ScreenManager.instance.PopScreen();	
	}
}
