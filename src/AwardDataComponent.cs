/*
 * Tracks one achievement's progress and unlock state, saves them in PlayerPrefs under keys built
 * from id, and pushes changes to Google Play through SocialGamingManager. UpdateProgress,
 * SetProgress, Unlock and ResetProgress only change fields and mark the award dirty; nothing is
 * saved or sent until Commit runs. Saved state is read in Awake. Google Play metadata arriving on
 * "AchievementLoaded" can raise local progress and set the unlock state. A "ResetAllAchievements"
 * message zeroes the award and commits at once.
 */
using UnityEngine;
using System.Collections.Generic;

/* id | award name | locked description | unlocked description | progress format | game type | tier | GameCenterID | GooglePlayID | unlocked | progressBased | progressIsHighWaterMark | timeBased | progressResettable | progress | maxProgress */

public class AwardDataComponent : MonoBehaviour
{
	/// <summary>
	/// Keys the saved progress and unlock entries, so it must hold its value before Awake loads
	/// them; two awards with the same id share saved state.
	/// </summary>
	public int id = 0;
	public string awardName;
	public string lockedDescription;
	public string unlockedDescription;
	public string progressFormatString;
	public GameType gameType;
	public int tier;
	public string gamecenterID;
	public string androidID;
	public bool unlocked = false;
	public bool progressBased = false;
	/// <summary>
	/// Makes SetProgress ignore values below the current progress.
	/// </summary>
	public bool progressIsHighWaterMark = false;
	public bool timeBased = false;
	public bool progressResettable = false;
	public int progress = 0;
	/// <summary>
	/// Progress is clamped to 0..maxProgress, and reaching maxProgress unlocks the award.
	/// </summary>
	public int maxProgress = 1;
	public bool unlockOnLoad = false;
    
	private bool _unlockedThisSession = false;
	private bool _isDirty = false;
	
	/// <summary>
	/// Sum of the raw deltas passed to UpdateProgress since the last Commit; GetGPDeltaProgress
	/// uses it to find the progress before those deltas. SetProgress leaves it unchanged.
	/// </summary>
	private int _preCommitDelta = 0;
	
	public bool UnlockedThisSession
	{
		get { return _unlockedThisSession; }
	}
	
	/// <summary>
	/// True when AwardManager reports this award's tier as the current one for its game type.
	/// </summary>
	public bool IsActiveInCurrentTier
	{
		get
		{
			int currentTier = AwardManager.instance.GetCurrentTier(gameType);
			
			if (currentTier != tier)
				return false;
		
			return true;
		}
	}
	
	// Use this for initialization
	void Awake ()
	{
		// Reading prefs here relies on id and maxProgress already holding their serialized values,
		// which Unity sets before Awake.
		LoadData();
		
        // Since we load at Awake(), can't listen for AwardManager messages in OnEnable() or OnDisable()
		Messenger<GPGAchievementMetadata>.AddListener("AchievementLoaded", OnGPLoaded);
		
        Messenger.AddListener("ResetAllAchievements", OnHardReset);
	}

	void Start ()
	{
	}

	void OnDestroy()
	{
		Messenger<GPGAchievementMetadata>.RemoveListener("AchievementLoaded", OnGPLoaded);
        Messenger.RemoveListener("ResetAllAchievements", OnHardReset);
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Only a dirty award does anything. A progress-based award sends its step delta, which is 100
	/// once unlocked; any other award sends an unlock only when unlocked. The saved values are then
	/// written, and the pending delta is cleared so the next delta counts from what was just
	/// committed.
	/// </summary>
	public void Commit()
	{
		if (_isDirty)
		{
			// give to android
			if (progressBased)
				SocialGamingManager.SubmitAwardData(androidID, GetGPDeltaProgress());
			else if (unlocked)
				SocialGamingManager.UnlockAwardData(androidID);
				
			PlayerPrefs.SetInt(GetPrefProgressID(), progress);
			PlayerPrefs.SetInt(GetPrefUnlockStatusKey(), unlocked ? 1 : 0);
			
			_isDirty = false;
			_preCommitDelta = 0;
		}
	}
	
	public void MarkAsViewed()
	{
		_unlockedThisSession = false;
	}
	
	/// <summary>
	/// Ignored once unlocked. Example: maxProgress 5, progress 4 and delta 3 give 7, which is
	/// clamped to 5 and unlocks the award; the pending delta still grows by the raw 3.
	/// </summary>
	public void UpdateProgress(int delta)
	{
		if (!unlocked)
		{
            progress += delta;
            progress = Mathf.Clamp(progress, 0, maxProgress);
            if (progress >= maxProgress)
                Unlock();
            _isDirty = true;
			_preCommitDelta += delta;
		}
	}
	
	public void SetProgress(int progVal)
	{
		if (!unlocked)
		{
			// A lower value can't lower a high-water-mark award; equal or higher values go
			// through.
			if (progressIsHighWaterMark && progVal < progress) return;
			
            progress = progVal;
            progress = Mathf.Clamp(progress, 0, maxProgress);
            if (progress >= maxProgress)
                Unlock();
            _isDirty = true;			
		}
	}
	
	public void Unlock()
	{
		// Only the first unlock raises the toast and the analytics event; later calls do nothing.
		if (!unlocked)
		{
            Messenger<string>.Invoke("ShowAchievementToast", awardName);
            unlocked = true;
            _isDirty = true;
            // Stays true until MarkAsViewed clears it.
            _unlockedThisSession = true;
			
			
			// analytics!
			Dictionary<string, string> analytics = new Dictionary<string, string>();
			analytics.Add("awardName", awardName);
			SocialGamingManager.logEventWithParameters("achievement_unlocked", analytics, false);
		}
	}
	
	public void ResetProgress()
	{
		// Unlocked awards and awards not marked resettable keep their progress.
		if (progressResettable && !unlocked)
		{
			progress = 0;
			_isDirty = true;
			_preCommitDelta = 0;
		}
	}
	
	private void LoadData()
	{
		_preCommitDelta = 0;
		// Missing keys read as zero, so a never-saved award starts locked with 0 progress.
		progress = PlayerPrefs.GetInt(GetPrefProgressID(), 0);
		int u = PlayerPrefs.GetInt(GetPrefUnlockStatusKey(), 0);
		
		if (u == 0)
			unlocked = false;
		else
			unlocked = true;
		
		// Forces the unlock without marking the award dirty and without the toast, so it is saved
		// only when a later change makes the award dirty.
		if (unlockOnLoad)
		{
			unlocked = true;
			_unlockedThisSession = true;
		}
		
		// first check: sometimes the full progress may NOT be set
		if (!unlocked && progress > maxProgress && progressBased)
		{
			Unlock();
		}
	}
	
	private void OnGPLoaded(GPGAchievementMetadata gpAward)
	{
	 	// An award with an empty androidID ignores every metadata message.
	 	if (gpAward.achievementId == androidID && androidID != string.Empty)
		{
			
			int progress1000Based = (int)gpAward.numberOfSteps;
			// A step count of zero is treated as one so the division below can't divide by zero.
			if (progress1000Based == 0) progress1000Based = 1;
			// Multiplied before dividing, so partial completion also raises progress.
			int tempProgress = (int)(maxProgress * gpAward.completedSteps / progress1000Based);
			// Google Play can only raise local progress. Example: maxProgress 10 with 500 of 1000
			// steps completed gives 5, which replaces a local 3 but not a local 7.
			if (tempProgress > progress)
			{
				progress = tempProgress;
			}
		 	bool oldUnlock = unlocked;
			// Google Play's state decides the unlock, except that a local unlock is kept below.
			// None of this marks the award dirty, so Commit won't save it unless another change
			// does.
			unlocked = _isUnlocked(gpAward);
			
			// keep a local unlock that google play doesn't report
			if (oldUnlock && !(_isUnlocked(gpAward)))
			{
				unlocked = oldUnlock;
			}
		}
	}
	
	private bool _isUnlocked(GPGAchievementMetadata gpAward)
	{
		// State 0 is treated as unlocked.
		return gpAward.state == 0;
	}
	
	private void OnHardReset()
	{
		progress = 0;
		unlocked = false;
		_isDirty = true;
		_preCommitDelta = 0;
		// Committing here saves the zeroed values. A progress-based award sends a delta of 0, and
		// other awards send no unlock.
		Commit();
	}

	/// <summary>
	/// Percent complete: 100 once unlocked, 0 for resettable progress awards, otherwise progress
	/// over maxProgress times 100, so 3 of 4 gives 75.
	/// </summary>
	private float GetGCProgress()
	{		
		if (unlocked) return 100;
		
		if (progressBased && progressResettable)
			return 0;

		if (progressBased)
			return ((float)progress) / ((float)maxProgress) * 100;
		
		if (unlocked) return 100;

		return 0;
	}
	
	/// <summary>
	/// Steps are percent of maxProgress: the percent now less the percent before the pending delta,
	/// so a part of a percent is sent once later progress completes it.
	/// </summary>
	private int GetGPDeltaProgress()
	{
		if (unlocked) return 100;
		
		// Resettable progress awards send no steps.
		if (progressBased && progressResettable)
			return 0;

		if (progressBased)
			return progress * 100 / maxProgress - (progress - _preCommitDelta) * 100 / maxProgress;
		
		if (unlocked) return 100;

		return 0;
	}	

	private string GetPrefProgressID()
	{
		// Key for saved progress; the unlock key uses the same id suffix.
		return "Award_Progress_" + id;
	}
	
	private string GetPrefUnlockStatusKey()
	{
		return "Award_Unlocked_" + id;
	}
	

	public string PrintMetaData()
	{
		string s = string.Empty;
		// The first line is a "ttl2.awards." key with the id, followed by the name and both
		// descriptions, each ending in a newline.
		s = "ttl2.awards." + id; s += "\n";
		s += awardName; s += "\n";
		s += lockedDescription; s += "\n";
		s += unlockedDescription; s += "\n";
		
		return s;
	}
}
