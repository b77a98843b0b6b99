using UnityEngine;

/// <summary>
/// Shows unlocked/total award count and refreshes after an achievement reset.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TotalAwardsCountLabel : MonoBehaviour {

	public GameType gameType;
	
	void Awake() {
	}
	
	void Start() {
		SetLabel();
		// After SetLabel has loaded the awards, so they reset before this listener reads them.
		Messenger.AddListener("ResetAllAchievements", OnReset);
	}
	
	void SetLabel() {
		UILabel label = gameObject.GetComponent<UILabel>();
		
		label.text = AwardManager.instance.GetTotalUnlockedAwards(gameType) + "/" + AwardManager.instance.GetTotalAwards(gameType);
	}
	
	void OnDestroy() {
		Messenger.RemoveListener("ResetAllAchievements", OnReset);
	}
	
	void OnReset() {
		SetLabel();
	}
}
