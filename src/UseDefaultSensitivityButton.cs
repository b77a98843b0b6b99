using UnityEngine;

public class UseDefaultSensitivityButton : MonoBehaviour {
	public UISlider slider;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick()
	{
		// 0.5 is the default sensitivity; it is only applied when the set button saves it.
		slider.sliderValue = 0.5f;
		SocialGamingManager.UnlockAwardData(SocialGamingManager.AWARD_BACK_TO_NORMAL, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
