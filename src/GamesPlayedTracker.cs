/*
 * Counts finished games in PlayerPrefs. Each "GameHasEnded" message increments the stored count
 * and submits the new total to the TotalGamesPlayed leaderboard. It unlocks AWARD_DONT_QUIT when
 * the count reaches 222.
 */
using UnityEngine;

public class GamesPlayedTracker : MonoBehaviour
{
    static string _prefKey = "Records_GamesPlayed";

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
        int count = PlayerPrefs.GetInt(_prefKey, 0);
        // The increment comes before the check, so it is the end of the 222nd game that unlocks.
        // Because equality is tested, later games skip the unlock call.
        count++;
        PlayerPrefs.SetInt(_prefKey, count);
        
        SocialGamingManager.SubmitScore(GameLeaderboard.TotalGamesPlayed, count);
        
        //Award unlocks at exactly 222 games played
        if(count == 222)
        {
            SocialGamingManager.UnlockAwardData(SocialGamingManager.AWARD_DONT_QUIT, true);
        }
    }

	// Update is called once per frame
	void Update ()
    {
	}

    public static int GetGamesPlayed()
    {
        return PlayerPrefs.GetInt(_prefKey, 0);
    }
}
