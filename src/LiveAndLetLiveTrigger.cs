/*
 * Times how long play goes on with no score and no crash while no boss is present. About once
 * every thresholdCheck seconds it reports the elapsed whole seconds as progress on awards 18 and
 * 35. A score message or a crash resets the timer. Once the timer passes stillTime, the component
 * reports one last time and disables itself, which also unsubscribes it.
 */
using UnityEngine;

public class LiveAndLetLiveTrigger : MonoBehaviour
{
    float _timeElapsed;
    float _nextCheckTime;
	public int stillTime = 30;
    public int thresholdCheck = 1;
	
	// Use this for initialization
	void Start ()
	{
        _timeElapsed = 0;
        _nextCheckTime = 0f;
	}

	void OnEnable()
	{
		Messenger<int>.AddListener( "scoredata_addToScore", OnDotKill );
		Messenger.AddListener( "PlayerCrashedAndBurned", OnPlayerCrashingOrDying );
	}

	void OnDisable()
	{
		Messenger<int>.RemoveListener( "scoredata_addToScore", OnDotKill );
		Messenger.RemoveListener( "PlayerCrashedAndBurned", OnPlayerCrashingOrDying );
	}
	
	void OnPlayerCrashingOrDying()
	{
		_timeElapsed = 0;
        _nextCheckTime = 0;
	}

	void OnDotKill(int dotBasevalue)
	{
		_timeElapsed = 0;
        _nextCheckTime = 0;
	}

	// Update is called once per frame
	void Update ()
	{
        if(BossSpawnHandler.BOSS_COUNT == 0)
        {
            // Time spent while a boss is present is neither counted nor reset, so the timer pauses
            // rather than restarting.
            _timeElapsed += Time.deltaTime;
            if(_timeElapsed > _nextCheckTime)
            {
                AwardListener.UpdateAwardProgressAbsoluteValue(18, (int)_timeElapsed);
                AwardListener.UpdateAwardProgressAbsoluteValue(35, (int)_timeElapsed);
                _nextCheckTime = _timeElapsed + thresholdCheck;
            }
            
    		if ( _timeElapsed > stillTime )
    		{
                AwardListener.UpdateAwardProgressAbsoluteValue(18, (int)_timeElapsed);
                AwardListener.UpdateAwardProgressAbsoluteValue(35, (int)_timeElapsed);
    			this.enabled = false;
    		}
        }
	}
}
