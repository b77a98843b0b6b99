/*
 * Counts "comboLinkAdded" messages during play. On "GameHasEnded" it saves the count to
 * PlayerPrefs and submits it to the MostTricks leaderboard, but only if it beats the stored best.
 */
using UnityEngine;

public class MostTricksInGameTracker : MonoBehaviour
{
    static string _prefKey = "Records_MostTricks";
    
    private int _trickCount;

	// Use this for initialization
	void Start ()
    {
        // The counter is zeroed only here, so it covers everything since this component started,
        // not since the last game end.
        _trickCount = 0;
	}
    
    void OnEnable()
    {
        Messenger<ComboChainLink>.AddListener("comboLinkAdded", OnTrick);
        Messenger.AddListener("GameHasEnded", OnEndGame);
    }
    
    void OnDisable()
    {
        Messenger<ComboChainLink>.RemoveListener("comboLinkAdded", OnTrick);
        Messenger.RemoveListener("GameHasEnded", OnEndGame);
    }

    void OnTrick(ComboChainLink link)
    {
        _trickCount++;
    }
    
    void OnEndGame()
    {
        int mostTricks = PlayerPrefs.GetInt(_prefKey, 0);
        
        if(_trickCount > mostTricks)
        {
            PlayerPrefs.SetInt(_prefKey, _trickCount);
            Debug.Log("most tricks set: "+_trickCount);
            SocialGamingManager.SubmitScore(GameLeaderboard.MostTricks, _trickCount);
        }
    }

    /// <summary>
    /// Returns 0 until a record has been saved.
    /// </summary>
    public static int GetMostTricks()
    {
        return PlayerPrefs.GetInt(_prefKey, 0);
    }
}
