using UnityEngine;

/// <summary>
/// The tilt sensitivity chosen on the settings slider (0 to 1), kept in PlayerPrefs.
/// Steering multiplies each axis by 1 + adjust * setting, so a setting of 0 leaves the tilt as
/// it is, the default 0.5 makes it half as strong again and 1 doubles it.
/// </summary>
public static class TiltSensitivitySetting
{
	private const string PrefKey = "tiltSensitivity";
	private const float DefaultSetting = 0.5f;

	// How much a full setting adds to each axis.
	public static readonly float xAdjust = 1.0f;
	public static readonly float yAdjust = 1.0f;

	public static float GetTiltSetting()
	{
		return PlayerPrefs.GetFloat(PrefKey, DefaultSetting);
	}

	public static void SetTiltSetting(float value)
	{
		PlayerPrefs.SetFloat(PrefKey, Mathf.Clamp01(value));
	}
}
