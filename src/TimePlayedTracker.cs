/*
 * Adds each game's elapsed time, truncated to an int, to a running total in PlayerPrefs on
 * "GameHasEnded". It submits the total to the TotalTimePlayed leaderboard and unlocks
 * AWARD_PATIENCE once the total reaches the threshold. Nothing happens if no "scoreKeeper"-tagged
 * object exists.
 */
using UnityEngine;

public class TimePlayedTracker : MonoBehaviour
{
    static string _prefKey = "Records_TimePlayed";

	// Use this for initialization
	void Start ()
    {
	}
    
    void OnEnable()
    {
        Messenger.AddListener("GameHasEnded", OnEndGame);
    }
    
    void OnDisable()
    {
        Messenger.RemoveListener("GameHasEnded", OnEndGame);
    }
    
    void OnEndGame()
    {
        GameObject gObj = GameObject.FindGameObjectWithTag("scoreKeeper");
        if(gObj != null)
        {
            ScoreData dat = gObj.GetComponent<ScoreData>();
            int time = (int)dat.elapsedTime;
            int totalTime = PlayerPrefs.GetInt(_prefKey, 0);
            totalTime += time;
            PlayerPrefs.SetInt(_prefKey, totalTime);

            Debug.Log("time played: "+totalTime);
            SocialGamingManager.SubmitScore(GameLeaderboard.TotalTimePlayed, totalTime);

	        // 10 * 60 * 60 is 36000, in the same units as elapsedTime. Because the test uses >=,
	        // the unlock call repeats at every game end once the total has reached it.
	        int idealPatienceTime = 10 * 60 * 60;

			if ( totalTime >= idealPatienceTime )
			{
				SocialGamingManager.UnlockAwardData(SocialGamingManager.AWARD_PATIENCE, true);
			}
        }
    }

    public static int GetTimePlayed()
    {
        return PlayerPrefs.GetInt(_prefKey, 0);
    }
}
