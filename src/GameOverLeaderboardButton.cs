/*
 * On click, opens the leaderboard named in the scoreKeeper's ScoreData; does nothing when no
 * object carries that tag.
 */
using UnityEngine;

public class GameOverLeaderboardButton : MonoBehaviour {

    void OnClick()
    {
        GameObject scoreKeeper = GameObject.FindGameObjectWithTag("scoreKeeper");
        if (scoreKeeper != null)
        {
            ScoreData sd = scoreKeeper.GetComponent<ScoreData>();
            SocialGamingManager.ShowLeaderboards(sd.leaderboardToSubmitTo);
        }
    }
}
