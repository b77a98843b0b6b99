using UnityEngine;

/// <summary>
/// Pop-up that exits its own screen after timeTilDismiss seconds.
/// </summary>
public class AchievementToast : MonoBehaviour {

	public UILabel achievementName;
	public UILabel shadowLabel;

	public float timeTilDismiss = 2.0f;

	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		Invoke("Dismiss", timeTilDismiss);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Dismiss() {
		GameScreen gameScr = gameObject.GetComponent<GameScreen>();
		gameScr.ExitScreen();
	}
	
	public void SetAchievementName(string name)
	{
		achievementName.text = name;
		// Shadow label mirrors the text so both stay identical.
		shadowLabel.text = name;
	}
}
