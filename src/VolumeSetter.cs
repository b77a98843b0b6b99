/*
 * Applies the saved SFX and music volumes to Fabric and NGUI at start, scaling music by the shared
 * dampener; for example, a saved 1.0 sends 0.65.
 */
using UnityEngine;

public class VolumeSetter : MonoBehaviour {

	public static float MusicVolumeDampener = 0.65f;

	// Use this for initialization
	void Start () {

			float sfx = AudioVolumeSetup.GetSFXVolume();
			float music = AudioVolumeSetup.GetMusicVolume();
			
			Fabric.EventManager.Instance.PostEvent( "sfx_set_volume", Fabric.EventAction.SetVolume, sfx, gameObject );
			Fabric.EventManager.Instance.PostEvent( "music/set_volume", Fabric.EventAction.SetVolume, music * MusicVolumeDampener, gameObject );
			
			NGUITools.soundVolume = sfx;
	}

}
