/*
 * Keeps the running score, the combo multiplier, play time and the highscore target for one
 * leaderboard. Score events from Messenger add baseValue times currentCombo. Each change
 * broadcasts the formatted score, advances awards and compares the score against highscore. Once
 * the target is beaten it moves up to the next higher global score from LeaderboardModel, if there
 * is one, and is stored in PlayerPrefs. OnEndGame unlocks end-of-run awards and submits the score.
 * Play time counts on the real clock and stops while paused or after a crash, until a revive.
 */
using UnityEngine;

public class ScoreData : MonoBehaviour {

	public static int DOT_BASE_VALUE = 1;

    public Font scoreFont;

    public int currentCombo; // multiply this with the addScore value
    public int score;
    public int highscore;

    public GameLeaderboard leaderboardToSubmitTo;

    /// <summary>
    /// The first Update broadcasts the loaded highscore once. Waiting until then, past Awake and
    /// Start, lets display listeners that register in their own OnEnable or Start receive it.
    /// </summary>
    private bool initHighScore = false;

    [HideInInspector]
    public float elapsedTime;
    /// <summary>
    /// Real time of the previous Update, so elapsedTime ignores timeScale.
    /// </summary>
    private float lastTime;

    private int damageIndex;

    private bool _stopTimer = false;

    private bool _triggeredHighscoreSound = false;

    private LeaderboardModel _model;

    public LeaderboardModel BoardModel { get { return _model; } }

    void Awake()
    {
		_triggeredHighscoreSound = false;
        initHighScore = false;
        // The key is "highscore" followed by leaderboardToSubmitTo as a string, so each
        // leaderboard keeps its own stored value.
        highscore = PlayerPrefs.GetInt("highscore" + leaderboardToSubmitTo);
        _model = gameObject.GetComponent<LeaderboardModel>();
    }


    void Start()
    {
        currentCombo = 1;
        elapsedTime = 0.0f;
        lastTime = Time.realtimeSinceStartup;
        _stopTimer = false;
    }

    void OnEnable()
    {
        // Listeners are added on enable and removed in OnDisable, so a disabled score keeper
        // ignores these events.
        Messenger<int>.AddListener("scoredata_addToScore", AddToScore);
        Messenger<int>.AddListener("scoredata_addCombo", AddToCombo);
        Messenger.AddListener("PlayerRevived", OnPlayerRevive);
        Messenger.AddListener("PlayerCrashedAndBurned", OnCrashNBurn);
        Messenger<LeaderboardModel>.AddListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
    }

    void OnDisable()
    {
        Messenger<int>.RemoveListener("scoredata_addToScore", AddToScore);
        Messenger<int>.RemoveListener("scoredata_addCombo", AddToCombo);
        Messenger.RemoveListener("PlayerRevived", OnPlayerRevive);
        Messenger.RemoveListener("PlayerCrashedAndBurned", OnCrashNBurn);
        Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
    }

    void OnCrashNBurn()
    {
        _stopTimer = true;
    }

    void OnPlayerRevive()
    {
        _stopTimer = false;
    }

    public void OnEndGame()
    {
        // The award progress checks are strict, so a score of exactly 25000 does not count, while
        // the unlocks below include their thresholds.
        if (score > 25000)
        {
            AwardListener.UpdateAwardProgressWithDelta(12, 1);
        }

        if (score > 1000000)
        {
            AwardListener.UpdateAwardProgressWithDelta(43, 1);
        }

        if (score >= 250000)
        {
            AwardListener.UnlockAward(16);
        }

        if (score >= 2000000)
        {
            AwardListener.UnlockAward(31);
        }

        // The combo must land in the band: 65 unlocks award 7, while 75 unlocks nothing.
        if (currentCombo >= 60 && currentCombo <= 70)
        {
            AwardListener.UnlockAward(7);
        }

        if (currentCombo >= 100 && currentCombo <= 110)
        {
            AwardListener.UnlockAward(22);
        }

        Messenger<int>.Invoke("scoredata_finalscore", score);

        SocialGamingManager.SubmitScore(leaderboardToSubmitTo, score);
    }

    public void AddToScore(int baseValue)
    {
        // Example: a baseValue of 10 with combo 3 adds 30 to the score and to each of the three
        // progress counters.
        int baseComboValue = (baseValue * currentCombo);

        AwardListener.UpdateAwardProgressWithDelta(4, baseComboValue);
        AwardListener.UpdateAwardProgressWithDelta(17, baseComboValue);
        AwardListener.UpdateAwardProgressWithDelta(37, baseComboValue);

        score += baseComboValue;

        CheckForHighscore();

        Messenger<string>.Invoke("currentScore", commaNumber(score));
        Messenger<int>.Invoke("currentScore_int", score);

        // These are the same unlocks as in OnEndGame, so they fire the moment the score passes the
        // threshold.
        if (score >= 250000)
        {
            AwardListener.UnlockAward(16);
        }

        if (score >= 2000000)
        {
            AwardListener.UnlockAward(31);
        }
    }

    public void AddBonusToScore(int bonus)
    {
        AwardListener.UpdateAwardProgressWithDelta(4, bonus);
        AwardListener.UpdateAwardProgressWithDelta(17, bonus);
        AwardListener.UpdateAwardProgressWithDelta(37, bonus);

        score += (bonus);

        CheckForHighscore();

        Messenger<string>.Invoke("currentScore", commaNumber(score));
        Messenger<int>.Invoke("currentScore_int", score);
    }

    private void CheckForHighscore()
    {
        // Example: a score of 1,200 passing a target of 1,000, where the model's next entry is
        // 1,500, makes both the target and the stored value 1,500. With no entry, both become
        // 1,200.
        if (score > highscore)
        {
            highscore = score;

            ScoreEntry scoreGlobal = _model.GetNextHighestScoreToLocalPlayer(highscore);
            if (scoreGlobal != null)
            {
                highscore = (int)scoreGlobal.score;

                Messenger<string>.Invoke("setHighScoreName", scoreGlobal.displayName);
            }

            PlayerPrefs.SetInt("highscore" + leaderboardToSubmitTo, highscore);

            Messenger<string>.Invoke("highscore", commaNumber(highscore));
			
			// The sound plays once per lifetime of this component, however many times the target
			// is passed.
			if((!_triggeredHighscoreSound))
            {
                Fabric.EventManager.Instance.PostEvent("ui/new_highscore", Fabric.EventAction.PlaySound, this.gameObject);
				_triggeredHighscoreSound = true;
			}
        }
    }

    public void AddToCombo(int comboValue)
    {
        // Adds to the combo; MultiplyCombo scales it instead, so combo 4 with factor 2 gives 8.
        currentCombo += comboValue;

        Messenger<string>.Invoke("currentCombo", commaNumber(currentCombo));
    }

    public void MultiplyCombo(int factor)
    {
        currentCombo *= factor;

        Messenger<string>.Invoke("currentCombo", commaNumber(currentCombo));
    }

	void Update () {

        if (!initHighScore)
        {
            initHighScore = true;
            Messenger<string>.Invoke("highscore", commaNumber(highscore));
        }

        if (!PauseManager.instance.isPaused && !_stopTimer)
        {
            // Adds the real time since the last frame only while running. lastTime always
            // advances, so the length of a pause is never added later.
            elapsedTime += Time.realtimeSinceStartup - lastTime;
        }

        lastTime = Time.realtimeSinceStartup;
	}

    public string commaNumber(int number)
    {
        // The n0 format gives group separators and no decimals, so 1234567 becomes 1,234,567 under
        // an English culture.
        return number.ToString("n0");
    }
    
    void OnLeaderboardLoaded(LeaderboardModel model)
    {
        // Load events for other leaderboards' models are ignored.
        if (model == _model)
        {
            ScoreEntry scoreGlobal = model.GetNextHighestScoreToLocalPlayer();
            if (scoreGlobal != null)
            {
                highscore = (int)scoreGlobal.score;
                Messenger<string>.Invoke("highscore", commaNumber(highscore));
                Messenger<string>.Invoke("setHighScoreName", scoreGlobal.displayName);
            }
            else
            {
                // With no entry to chase the shown target is the stored best.
                highscore = PlayerPrefs.GetInt("highscore" + leaderboardToSubmitTo);
                Messenger<string>.Invoke("highscore", commaNumber(highscore));
            }
        }
    }
}
