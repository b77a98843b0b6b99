/*
 * Keeps the best combo multiplier across sessions in PlayerPrefs. On each "GameHasEnded" message
 * it compares the run's BestMultiplierValue from ComboMonitor with the stored value. Only a
 * strictly higher value is saved and sent to the BestCombo leaderboard, so a tie does not
 * resubmit.
 */
using UnityEngine;

public class BiggestComboTracker : MonoBehaviour
{
    static string _prefKey = "Records_BiggestCombo";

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
        int biggestCombo = PlayerPrefs.GetInt(_prefKey, 0);
        int thisTimeCombo = ComboMonitor.Instance.BestMultiplierValue;
        
        if(thisTimeCombo > biggestCombo)
        {
            PlayerPrefs.SetInt(_prefKey, thisTimeCombo);
            Debug.Log("biggest combo set: "+thisTimeCombo);
            SocialGamingManager.SubmitScore(GameLeaderboard.BestCombo, thisTimeCombo);
        }
    }
    
    /// <summary>
    /// Returns 0 when no record has been saved yet.
    /// </summary>
    public static int GetBiggestCombo()
    {
        return PlayerPrefs.GetInt(_prefKey, 0);
    }
}
