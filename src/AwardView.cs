/*
 * Fills one award's title and description from "SetAwardViewData" broadcasts whose id matches
 * awardID. It colours both labels by locked or unlocked state, and shrinks a description that
 * wraps past two lines. It then sets every AwardUnlockToggler under this object's parent to the
 * same state.
 */
using UnityEngine;

public class AwardView : MonoBehaviour {
	
	public string title;
	public string description;

	public GameType gameType;
	
	public UILabel titleLabel;
	public UILabel descriptionLabel;
	
	
	public Color lockedTitleColor = GameUtils.ColorFromRGB(121, 179, 53);	// DARK YELLOWISH GREEN
	public Color unlockedTitleColor = GameUtils.ColorFromRGB(255, 209, 0);	// DARK YELLOW
	public Color lockedDescriptColor = GameUtils.ColorFromRGB(87, 131, 61);	// DARKER YELLOWISH GREEN
	public Color unlockedDescriptColor = Color.white;
	
	[HideInInspector]
	public int awardID;

	public float tripleLineShrinkValue = 12.0f;

	void Awake() {
		// Paired with the removal in OnDestroy. Because it is tied to Awake, it also covers time
		// the object spends inactive.
		Messenger<AwardDataComponent>.AddListener("SetAwardViewData", SetData);		
	}
	
	void OnDestroy() {
		Messenger<AwardDataComponent>.RemoveListener("SetAwardViewData", SetData);		
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SetData(AwardDataComponent data) {
		if(data.id != awardID)
			return;
		
		titleLabel.text = data.awardName;
		
		if(data.unlocked) {
			descriptionLabel.text = data.unlockedDescription;
			
			titleLabel.color = unlockedTitleColor;
			descriptionLabel.color = unlockedDescriptColor;
		}
		else {
			// A locked award shows its locked description, where AwardProgressView shows a
			// progress string instead.
			descriptionLabel.text = data.lockedDescription;
			titleLabel.color = lockedTitleColor;
			descriptionLabel.color = lockedDescriptColor;
		}

		
		// More than one line break means three or more rendered lines.
		if(GameUtils.CountNewLinesInText(descriptionLabel.processedText) > 1) {
			descriptionLabel.gameObject.transform.localScale = new Vector3(
				tripleLineShrinkValue,
				tripleLineShrinkValue,
				tripleLineShrinkValue
			);
			
			descriptionLabel.MarkAsChanged();
		}
		
		// Searches from the parent, so sibling icons are switched as well as this object's own
		// children.
		AwardUnlockToggler[] achToggle = gameObject.transform.parent.gameObject.GetComponentsInChildren<AwardUnlockToggler>();
		
		foreach(AwardUnlockToggler toggler in achToggle) {
			toggler.SetUnlocked(data.unlocked);
		}
	}
}
