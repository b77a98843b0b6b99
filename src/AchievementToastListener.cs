/*
 * Listens for "ShowAchievementToast" messages while enabled and answers each one by opening a
 * "UI_Toast" screen through ScreenManager, then writing the message's string into that toast as
 * the achievement name.
 */
using UnityEngine;

public class AchievementToastListener : MonoBehaviour {

	public GameObject toastPrefab;

	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Sends a fixed sample name through the same message, so it runs the whole listener path.
	/// </summary>
	void Test()
	{
		Messenger<string>.Invoke("ShowAchievementToast", "Dots. Moar Dots.");
	}
	
	void OnEnable() {
		// Added on enable and removed on disable, so a disabled listener opens no toasts.
		Messenger<string>.AddListener("ShowAchievementToast", ShowAchievement);
	}
	
	void OnDisable() {
		Messenger<string>.RemoveListener("ShowAchievementToast", ShowAchievement);
	}
	
	void ShowAchievement(string name) {
		GameObject newToast = ScreenManager.instance.AddScreen("UI_Toast");
		newToast.GetComponent<AchievementToast>().SetAchievementName(name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
