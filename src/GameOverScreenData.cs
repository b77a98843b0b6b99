/*
 * Fills the game-over labels from the tagged scoreKeeper each time the screen is enabled. It shows
 * the score, the best combo multiplier and the elapsed time, passes the game type to the
 * LeaderboardModel, and logs analytics events. Start may show a review prompt once the plugin says
 * to.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverScreenData : MonoBehaviour {

    public UILabel scoreLabel;
    public UILabel multiplierLabel;
    public UILabel timeLabel;
    public LeaderboardModel model;

    void Start()
    {
        if(ReviewRequestPlugin.ShouldAskForReview())
        {
            ReviewRequestPlugin.AskForReview();
        }
    }

    void OnEnable()
    {
        GameObject scoreKeeper = GameObject.FindGameObjectWithTag("scoreKeeper");
        if (scoreKeeper != null)
        {
            ScoreData sd = scoreKeeper.GetComponent<ScoreData>();
            scoreLabel.text = sd.commaNumber(sd.score);
            multiplierLabel.text = "x" + sd.commaNumber(ComboMonitor.Instance.BestMultiplierValue);

            //time
            int elapsed = (int)sd.elapsedTime;
            // elapsed / 60 is integer division before Floor; 125 seconds gives "2:05".
            timeLabel.text = string.Format("{0:0}:{1:00}", Mathf.Floor(elapsed / 60), elapsed % 60);

            //set value for model to find correct leaderboard for display
            model.gameTypeLeaderboard = sd.BoardModel.gameTypeLeaderboard;

            Dictionary<string, string> options = new Dictionary<string, string>();
            // Whole minutes only: 125 seconds logs "2".
            options.Add("minutes", (elapsed / 60).ToString());

            // The event name carries the enum name, for example "time_alive_Classic".
            SocialGamingManager.logEventWithParameters("time_alive_" + sd.BoardModel.gameTypeLeaderboard.ToString(), options, false);
            SocialGamingManager.logEvent("view_gameOver", false);
        }
    }
}
