/*
 * Routes award updates, sent by id through Messenger, to the AwardDataComponent on the same
 * object. The static helpers broadcast to every listener, and each listener acts only when the id
 * matches its award and firing is enabled. Firing starts enabled. On each "GameSessionBegun" it
 * stays enabled only if the session's game type and the current tier both match the award.
 */
using UnityEngine;

[RequireComponent(typeof(AwardDataComponent))]
public class AwardListener : MonoBehaviour
{
	private AwardDataComponent _award;
	private bool _enableFiring;
	
	public static void UnlockAward(int awardID)
	{
		// Every AwardListener receives this; the id selects the award.
		Messenger<int>.Invoke("update_unlock_award", awardID);
	}
	
	public static void UpdateAwardProgressWithDelta(int awardID, int delta)
	{
		Messenger<int, int>.Invoke("update_award_delta", awardID, delta);
	}
	
	public static void UpdateAwardProgressAbsoluteValue(int awardID, int progVal)
	{
		Messenger<int, int>.Invoke("update_award_absolute", awardID, progVal);
	}
	
	public static void ResetAward(int awardID)
	{
		Messenger<int>.Invoke("update_award_reset", awardID);
	}
	
	void Awake()
	{
		_award = GetComponent<AwardDataComponent>();
		// Stays enabled until the first session starts, so updates sent before any session still
		// reach the award.
		_enableFiring = true;
		
		Messenger<GameType>.AddListener("GameSessionBegun", OnGameStart);
		Messenger<int, int>.AddListener("update_award_delta", OnAwardDeltaUpdate);
		Messenger<int, int>.AddListener("update_award_absolute", OnAwardAbsoluteProgressUpdate);
		Messenger<int>.AddListener("update_unlock_award", OnAwardUnlockUpdate);	
		Messenger<int>.AddListener("update_award_reset", OnAwardReset);
	}
	
	void OnDestroy()
	{
		Messenger<GameType>.RemoveListener("GameSessionBegun", OnGameStart);
		Messenger<int, int>.RemoveListener("update_award_delta", OnAwardDeltaUpdate);
		Messenger<int, int>.RemoveListener("update_award_absolute", OnAwardAbsoluteProgressUpdate);	
		Messenger<int>.RemoveListener("update_unlock_award", OnAwardUnlockUpdate);
		Messenger<int>.RemoveListener("update_award_reset", OnAwardReset);
	}

	void Start ()
	{}

	void Update ()
	{}
	
	private void OnGameStart(GameType gt)
	{
		_enableFiring = true;
		
		// Each session decides again from scratch: a different game type disables firing, and so
		// does a tier other than the current one.
		if (gt != _award.gameType)
		{
			_enableFiring = false;
			return;
		}
		else
		{
			int currentTier = AwardManager.instance.GetCurrentTier(_award.gameType);
			if (currentTier != _award.tier)
			{
				_enableFiring = false;
			}
		}
	}
	
	private void OnAwardDeltaUpdate(int awardID, int deltaProgress)
	{
		// A disabled listener drops the update even when the id matches.
		if (!CanFire()) return;
		if (_award.id == awardID)
		{
			_award.UpdateProgress(deltaProgress);
		}
	}
	
	private void OnAwardAbsoluteProgressUpdate(int awardID, int progressValue)
	{
		if (!CanFire()) return;
		
		if (_award.id == awardID)
			_award.SetProgress(progressValue);
	}
	
	private void OnAwardUnlockUpdate(int awardID)
	{
		if (!CanFire()) return;
		
		if (_award.id == awardID)
			_award.Unlock();
	}
	
	private void OnAwardReset(int awardID)
	{
		if (!CanFire()) return;
		
		if (_award.id == awardID)
			_award.ResetProgress();
	}
	
	private bool CanFire()
	{
		return _enableFiring;
	}
}
