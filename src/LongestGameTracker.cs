/*
 * Keeps the longest single game in PlayerPrefs. On "GameHasEnded" it reads elapsedTime from the
 * ScoreData on the "scoreKeeper"-tagged object and truncates it to an int. It stores the value and
 * submits it to the LongestGame leaderboard only when it beats the saved record.
 */
using UnityEngine;

public class LongestGameTracker : MonoBehaviour
{
    static string _prefKey = "Records_LongestGame";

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
        // Without a tagged object, the game end is ignored and nothing is recorded.
        if(gObj != null)
        {
            ScoreData dat = gObj.GetComponent<ScoreData>();
            int time = (int)dat.elapsedTime;
            int longestTime = PlayerPrefs.GetInt(_prefKey, 0);
            
            if(time > longestTime)
            {
                PlayerPrefs.SetInt(_prefKey, time);
                Debug.Log("new longest game record: "+time);
                SocialGamingManager.SubmitScore(GameLeaderboard.LongestGame, time);
            }
        }
    }

    public static int GetLongestGame()
    {
        return PlayerPrefs.GetInt(_prefKey, 0);
    }
}
