using UnityEngine;

/// <summary>
/// Sets the attached slider to the saved tilt sensitivity when the object starts.
/// </summary>
public class SensitivitySetter : MonoBehaviour
{
	UISlider slider;

	// Use this for initialization
	void Start ()
	{
		slider = gameObject.GetComponent<UISlider>();
		slider.sliderValue = TiltSensitivitySetting.GetTiltSetting();
	}
}
