using UnityEngine;

/// <summary>
/// Shows one award's progress bar, title and stat text. Every view registers in Awake for the
/// "SetAwardViewData" broadcast and ignores data whose id differs from its awardID. Unlocked awards
/// get their description, unlocked colours and a hidden bar. Locked awards copy progress, maximum
/// and format string, then start a GoKit tween on FillAmount; each tween step runs the setter,
/// which redraws the bar, the stat text and the percentage together. The tween is kept after it
/// completes, so OnDestroy removes it along with the listener.
/// </summary>
public class AwardProgressView : MonoBehaviour {
	
	public string progressName = "Progress for progress sake!";

	public int currentProgress;
	public int maxProgress = 100;
	
	public float fillTime = 2.0f;
	public float fillDelay = 2.75f;

	public GoEaseType fillEasingType;
	
	/// <summary>
	/// Format arguments are {0} current, {1} maximum and {2} remaining.
	/// </summary>
	public string progressTextStatFormat = "{0} out of {1} Dots Killed!";
	
	public UILabel progressTitleLabel;
	public UILabel progressStatTextLabel;
	public UIFilledSprite progressBar;
	
	public UILabel percentageLabel;
	
	public GameObject fillProgressBG;

	
	public Color lockedTitleColor = GameUtils.ColorFromRGB(121, 179, 53);	// DARK YELLOWISH GREEN
	public Color unlockedTitleColor = GameUtils.ColorFromRGB(255, 209, 0);	// DARK YELLOW
	public Color lockedDescriptColor = GameUtils.ColorFromRGB(87, 131, 61);	// DARKER YELLOWISH GREEN
	public Color unlockedDescriptColor = Color.white;

	/// <summary>
	/// Scale applied to the stat label when its text wraps onto three or more lines.
	/// </summary>
	public float tripleLineShrinkValue = 15.0f;

	[HideInInspector]
	public int awardID;

	GoTween _progressFillTweener;

	/// <summary>
	/// Set by time-based award data; once set, it stays set for this view.
	/// </summary>
	bool _useTimeSpans;

	public int FillAmount {
		get { return _currentTweenedProgress; }
		set {
			_currentTweenedProgress = value;
			// Fraction of the bar that is filled, for example 30 of 120 gives 0.25.
			float val = (float)_currentTweenedProgress / (float)maxProgress;
			progressBar.fillAmount = val;
			
			// Built first, then replaced when time spans are on.
			string statLabel = string.Format(progressTextStatFormat, _currentTweenedProgress, maxProgress, maxProgress - _currentTweenedProgress);
			
			if(_useTimeSpans) {
				// Seconds become DateTime values counted from the start of year one, so the format
				// string can use date and time specifiers. For example, 125 seconds becomes
				// 00:02:05.
				System.TimeSpan currentSpan = new System.TimeSpan(0, 0, _currentTweenedProgress);
				statLabel = string.Format(
					progressTextStatFormat, 
					new System.DateTime(currentSpan.Ticks),
					new System.DateTime(new System.TimeSpan(0, 0, maxProgress).Ticks),
					new System.DateTime(new System.TimeSpan(0, 0, maxProgress - _currentTweenedProgress).Ticks)
				);
			}
			
			progressStatTextLabel.text = statLabel;
			// The cast truncates, so 37 of 40 (0.925) shows as "92%", not "93%".
			percentageLabel.text = (int)(val * 100.0f) + "%";
			
			ShrinkTextIfNeeded();
		}
	}

	private int _currentTweenedProgress;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake() {
		_useTimeSpans = false;
		
		// Registered in Awake rather than OnEnable, so an inactive view still receives data.
		Messenger<AwardDataComponent>.AddListener("SetAwardViewData", SetData);		
	}
	
	void SetData(AwardDataComponent data) {
		//If the data is sent to this AwardProgressView
		//But my awardID is not correct
		//Don't care
		if(data.id != awardID)
			return;
		
		//Set the name, whether you locked or unlocked
		progressTitleLabel.text = data.awardName;
		
		//If you've been unlocked 
		//Set the data as unlocked and move on.
		if(data.unlocked) {	//UNLOCKED
			progressStatTextLabel.text = data.unlockedDescription;
			progressStatTextLabel.color = unlockedDescriptColor;
			progressTitleLabel.color = unlockedTitleColor;
		
			progressBar.fillAmount = 1.0f;
			
			// Hides the percentage, the background and the bar, leaving only the text for unlocked
			// awards.
			percentageLabel.gameObject.SetActive(false);
			
			fillProgressBG.SetActive(false);
			
			progressBar.gameObject.SetActive(false);
		}
		else {	//LOCKED
			currentProgress = data.progress;
			maxProgress = data.maxProgress;
			progressTextStatFormat = data.progressFormatString;
			
			// Shows the true values at once, while the bar itself starts from zero.
			progressStatTextLabel.text = string.Format(progressTextStatFormat, currentProgress, maxProgress, maxProgress - currentProgress);

			if(data.timeBased) {
				_useTimeSpans = true;
				
				System.TimeSpan currentSpan = new System.TimeSpan(0, 0, currentProgress);
				progressStatTextLabel.text = string.Format(
					progressTextStatFormat, 
					new System.DateTime(currentSpan.Ticks),
					new System.DateTime(new System.TimeSpan(0, 0, maxProgress).Ticks),
					new System.DateTime(new System.TimeSpan(0, 0, maxProgress - currentProgress).Ticks)
				);
			}
			
			progressStatTextLabel.color = lockedDescriptColor;
			progressTitleLabel.color = lockedTitleColor;
			
			
			// Animates FillAmount toward currentProgress over fillTime, starting after fillDelay,
			// with the chosen easing.
			IntTweenProperty progprop = new IntTweenProperty("FillAmount", currentProgress);
			GoTweenConfig config = new GoTweenConfig();
			
			config.addTweenProperty(progprop);
			config.setEaseType(fillEasingType);
			config.setDelay(fillDelay);
			
			_progressFillTweener = new GoTween(this, fillTime, config);
			// Keeps the tween registered with Go after it ends, which is why OnDestroy removes it.
			_progressFillTweener.autoRemoveOnComplete = false;
			
			Go.addTween(_progressFillTweener);
			
			// Empties the bar so that it visibly fills once the delay ends.
			progressBar.fillAmount = 0.0f;
			
			// The fill sound is timed to the start of the tween and is skipped when there is no
			// progress to show.
			if(currentProgress > 0)
				Invoke("PlayFillSound", fillDelay);
		}
		
		// Runs for both branches, since either one may have set a long description.
		ShrinkTextIfNeeded();
	}
	
	void PlayFillSound() {
		Fabric.EventManager.Instance.PostEvent("ui/award_fillup", Fabric.EventAction.PlaySound, gameObject);
	}
	
	
	void ShrinkTextIfNeeded() {
		// Two or more line breaks in the rendered text means three or more lines; the label is
		// rescaled to tripleLineShrinkValue to fit.
		if(GameUtils.CountNewLinesInText(progressStatTextLabel.processedText) > 1) {
			progressStatTextLabel.gameObject.transform.localScale = new Vector3(
				tripleLineShrinkValue,
				tripleLineShrinkValue,
				tripleLineShrinkValue
			);
			
			progressStatTextLabel.MarkAsChanged();
		}
	}
	
	void OnDestroy() {
		Messenger<AwardDataComponent>.RemoveListener("SetAwardViewData", SetData);
		// Only locked awards create a tween, so the reference may be null here.
		if(_progressFillTweener != null)
			Go.removeTween(_progressFillTweener);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
