/*
 * Holds the score entries of one leaderboard for a GameType. Awake chooses the old-school variant
 * from preferences. Start loads five mock entries in the OSX editor, or scores through a
 * ScoreRetriever from the SocialGamingManager elsewhere. Finishing raises
 * "onFinishedLoadingLeaderboard" with the model itself, so listeners can tell models apart.
 * Queries find the local player's entry and the one ranked just above it. The retriever is
 * unsubscribed and cleaned up on success, on disable and before a reload.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeaderboardModel : MonoBehaviour {

    public bool isOldSchool = false;
    public bool isLoaded = false;
    public GameType gameTypeLeaderboard;

    private List<ScoreEntry> _entries;
    private ScoreRetriever _retriever;

    #region Lifecycle
    void Awake()
    {
        if (gameTypeLeaderboard == GameType.Classic)
        {
            // Set in Awake so the leaderboard ID chosen during Start already reflects the
            // preference.
            isOldSchool = Preferences.IsClassicOldSchool();
        }
        else if (gameTypeLeaderboard == GameType.CodeRed)
        {
            isOldSchool = Preferences.IsCodeRedOldSchool();
        }
    }

    void Start ()
    {
        _retriever = null;
        isLoaded = false;

        _entries = new List<ScoreEntry>();

        //in the editor, load mock data
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            // Invoke with zero delay runs the mock load after this Start has returned, not inside
            // it.
            Invoke("_LoadMockData", 0f);
        }
        //otherwise, load GC data
        else
        {
            LoadGameCenterData();
        }
	}

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Detaching here means a load that answers after disable is never applied.
        if (_retriever != null)
        {
            _retriever.scoresLoaded -= OnGCScoresLoaded;
            _retriever.CleanUp();
            _retriever = null;
        }
    }

	void Update ()
    {
	
	}
    #endregion

    #region Helper Methods
    public void ReloadData()
    {
        // A load still running is detached first, so its late answer cannot end this one.
        OnDisable();
        isLoaded = false;
        // Entries are emptied so queries made during the reload find no old data.
        _entries.Clear();
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            Invoke("_LoadMockData", 0f);
        }
        else
        {
            LoadGameCenterData();
        }
    }

    private void LoadGameCenterData()
    {
        //get handle to game center stuff
        GameObject socialManager = GameObject.FindGameObjectWithTag("socialGamingManager");

        if (socialManager != null)
        {
            SocialGamingManager gaming = socialManager.GetComponent<SocialGamingManager>();
            // Unity's bool conversion of a component is false when it is missing or destroyed.
            if (gaming)
            {
                // If no object is tagged "socialGamingManager", no retriever exists, isLoaded
                // stays false and no load event is raised.
                _retriever = gaming.RetrieveLeaderboard(GetLeaderboardID(gameTypeLeaderboard));
                _retriever.scoresLoaded += OnGCScoresLoaded;
                _retriever.LoadScores();
            }
        }
    }

    private string GetLeaderboardID(GameType gt)
    {
        if (gt == GameType.Classic)
        {
            //var
            if (isOldSchool)
                return SocialGamingManager.LEADERBOARD_CLASSIC_OLDSCHOOL;
            //no var
            else
                return SocialGamingManager.LEADERBOARD_CLASSIC;
        }
        else if(gt == GameType.CodeRed)
        {
            //var
            if (isOldSchool)
                return SocialGamingManager.LEADERBOARD_CODERED_OLDSCHOOL;
            //no var
            else
                return SocialGamingManager.LEADERBOARD_CODERED;
        }

        // Game types other than Classic and CodeRed get an empty ID.
        return string.Empty;
    }

    private void _LoadMockData()
    {
        //classic
        if (gameTypeLeaderboard == GameType.Classic)
        {
            // Five entries in descending score order, matching the highest-first order the rank
            // lookups rely on.
            int[] scores = new int[] { 1000000, 200000, 150000, 30000, 15000 };
            string[] names = new string[] { "PlayerAlpha", "PlayerBravo", "PlayerCharlie", "PlayerDelta", "PlayerEcho" };

            for (int i = 0; i < 5; i++)
            {
                ScoreEntry entry = new ScoreEntry(names[i], scores[i], string.Empty, false, 1, SocialGamingManager.LEADERBOARD_CLASSIC);
                _entries.Add(entry);
            }

            // The second entry plays the local player, so the next-highest lookup returns the top
            // entry.
            _entries[1].isLocalPlayer = true;
        }
        //codered
        else
        {
            int[] scores = new int[] { 1000000, 200000, 150000, 30000, 15000 };
            string[] names = new string[] { "PlayerFoxtrot", "PlayerBravo", "PlayerGolf", "PlayerHotel", "PlayerIndia" };

            for (int i = 0; i < 5; i++)
            {
                ScoreEntry entry = new ScoreEntry(names[i], scores[i], string.Empty, false, 1, SocialGamingManager.LEADERBOARD_CODERED);
                _entries.Add(entry);
            }

            _entries[1].isLocalPlayer = true;
        }
        //notify finished
        Messenger<LeaderboardModel>.Invoke("onFinishedLoadingLeaderboard", this);
        // Here isLoaded becomes true only after the event, so listeners reading it during the
        // event see false; the Game Center path sets it first.
        isLoaded = true;
    }

    private void OnGCScoresLoaded(List<ScoreEntry> entries)
    {
        // The retriever's list is used as delivered; the lookup without a score assumes it is
        // ranked highest first.
        _entries = entries;

        isLoaded = true;

        //notify finished
        Messenger<LeaderboardModel>.Invoke("onFinishedLoadingLeaderboard", this);

        // The retriever is released only after listeners have been notified.
        _retriever.scoresLoaded -= OnGCScoresLoaded;
        _retriever.CleanUp();
        _retriever = null;
    }

    public List<ScoreEntry> GetInGameLeaderboardList()
    {
        // The internal list itself is returned, so later reloads and re-sorts show through to the
        // caller.
        return _entries; 
    }

    public ScoreEntry GetNextHighestScoreToLocalPlayer()
    {
        ScoreEntry localScore = _entries.Find(x => x.isLocalPlayer == true);

        if (localScore != null)
        {
            // One rank above the local player. At index 2 this returns index 1; at index 0 the
            // index is -1 and the top entry is returned, which is the local player's own.
            int targetIndex = _entries.IndexOf(localScore) - 1;

            if (_entries.Count > 0)
            {
                //if not last entry, get next highest score
                if (targetIndex >= 0)
                {
                    return _entries[targetIndex];
                }
                //if last entry, return highest
                else
                {
                    return _entries[0];
                }
            }
        }

        return null;
    }

    public ScoreEntry GetNextHighestScoreToLocalPlayer(int currentLocalHighscore)
    {
        ScoreEntry localScore = _entries.Find(x => x.isLocalPlayer == true);

        if (localScore != null)
        {
            // Writes the current score into the shared entry before ranking. With 1000000, 200000
            // (local) and 150000, a new local score of 1200000 sorts it first, so the local entry
            // itself is returned.
            localScore.score = currentLocalHighscore;
            ResortEntries();

            int targetIndex = _entries.IndexOf(localScore) - 1;

            if (_entries.Count > 0)
            {
                //if not last entry, get next highest score
                if (targetIndex >= 0)
                {
                    return _entries[targetIndex];
                }
                //if last entry, return highest
                else
                {
                    return _entries[0];
                }
            }
        }

        return null;
    }

    private void ResortEntries()
    {
        // An ascending sort followed by Reverse leaves scores highest first; entries with equal
        // scores have no fixed order.
        _entries.Sort((x, y) => x.score.CompareTo(y.score));

        _entries.Reverse();
    }

    public ScoreEntry GetLocalPlayerScoreEntry()
    {
        // Same match as the Find used above: the first entry flagged as the local player, or null.
        foreach (ScoreEntry entry in _entries)
        {
            if (entry.isLocalPlayer)
            {
                return entry;
            }
        }

        return null;
    }
    #endregion
}
