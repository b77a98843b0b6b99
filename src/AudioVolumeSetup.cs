/*
 * Stores SFX and music volumes in PlayerPrefs, each defaulting to 1, and ties them to two UI
 * sliders. Start loads the saved values into the sliders. Each slider change pushes the value to
 * Fabric, plays a slider sound and saves it. Music sent to Fabric is scaled by VolumeSetter's
 * dampener, but the saved value is unscaled.
 */
using UnityEngine;

public class AudioVolumeSetup : MonoBehaviour 
{
 	
	private static string _sfxKey = "SFX_VOL";
	private static string _musicKey = "MUSIC_VOL";
	
	public UISlider sfxSlider;
	public UISlider musicSlider;
	
	void Start()
	{
		float sfx = GetSFXVolume();
		float music = GetMusicVolume();
		
		sfxSlider.sliderValue = sfx;
		musicSlider.sliderValue = music;
	}

	public void SFXVolumeChanged (float val) {

		Fabric.EventManager.Instance.PostEvent("sfx_set_volume", Fabric.EventAction.SetVolume, val, gameObject);
		Fabric.EventManager.Instance.PostEvent("ui/slider", gameObject);
		// NGUI's own UI sounds follow the SFX level as well.
		NGUITools.soundVolume = val;
		SetSFXVolume(val);
		
	}

	public void MusicVolumeChanged (float val) {
			
		Fabric.EventManager.Instance.PostEvent("music/set_volume", Fabric.EventAction.SetVolume, val * VolumeSetter.MusicVolumeDampener, gameObject);
		Fabric.EventManager.Instance.PostEvent("ui/slider", gameObject);
		SetMusicVolume(val);
	}
	
	public static float GetSFXVolume()
	{
		return PlayerPrefs.GetFloat( _sfxKey, 1f );
	}
	
	public static void SetSFXVolume(float val)
	{
		PlayerPrefs.SetFloat( _sfxKey, val );
	}
	
	public static float GetMusicVolume()
	{
		return PlayerPrefs.GetFloat( _musicKey, 1f );
	}
	
	public static void SetMusicVolume(float val)
	{
		PlayerPrefs.SetFloat( _musicKey, val );
	}
	
}
