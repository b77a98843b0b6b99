/*
 * Builds a short leaderboard view around the local player from Play Game Services weekly scores.
 * On device, LoadScores clears the list and requests friends' scores. OnScoresLoaded, which the
 * constructor hooks to the static loadScoresSucceededEvent, merges each response into _entries; if
 * fewer than five entries exist, it makes one more request for all players. A final pass removes
 * duplicates and keeps up to five entries near the local player before raising scoresLoaded. Off
 * device, the fixed lists in _LoadMockData go through the same filtering and culling. CleanUp must
 * be called to drop the static subscription.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ScoreRetriever
{
    private List<ScoreEntry> _entries;
    private string _currentLeaderboardID;
	/// <summary>
	/// This flag is set once the all-players request is made. It stops any further requests and
	/// marks later entries as non-friends.
	/// </summary>
	bool _disableScopeIncrease;
    
	public event Action<List<ScoreEntry>> scoresLoaded;
    
    public ScoreRetriever(string leaderboardID)
    {
		_disableScopeIncrease = false;
        _entries = new List<ScoreEntry>();
        _currentLeaderboardID = leaderboardID;
        GPGManager.loadScoresSucceededEvent += OnScoresLoaded;
    }
    
    public void LoadScores()
    {
        _entries.Clear();
		_disableScopeIncrease = false;
        // Anything other than an Android or iPhone player, including the editor, takes the
        // _LoadMockData path.
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            _LoadMockData();
        }
        else
        {
            _RetrieveScores(true, GPGLeaderboardTimeScope.ThisWeek, _currentLeaderboardID);
        }
    }
    
    private void _LoadMockData()
    {
        Debug.Log("loaded");
        int[] scores = new int[]{1000000, 200000, 150000, 30000, 15000 };
        string[] names = new string[]{"SampleRider", "MockPilot", "TestRunner", "DemoPlayer", "PlaceholderAce"};
        string[] ids = new string[]{"123493340", "183082393", "89103201", "820312800", "3433822022"};
        for(int i=0; i<1; i++)
        {
            ScoreEntry entry = new ScoreEntry(names[i], scores[i], ids[i], false, 1, SocialGamingManager.LEADERBOARD_CLASSIC);
            _entries.Add(entry);
        }
		// With the entry added above, these two make three entries for one player ID. CullEntries'
		// duplicate removal leaves one of them. FilterEntries drops all three unless the current
		// leaderboard ID equals LEADERBOARD_CLASSIC.
		ScoreEntry duplicate = new ScoreEntry(names[0], scores[0], ids[0], false, 1, SocialGamingManager.LEADERBOARD_CLASSIC);
		_entries.Add( duplicate );

		ScoreEntry duplicate_2 = new ScoreEntry(names[0], scores[0], ids[0], false, 1, SocialGamingManager.LEADERBOARD_CLASSIC);
		_entries.Add( duplicate_2 );

		FilterEntries();
		SortEntries();
		CullEntries();
		TagLocalPlayer();
        
        if(scoresLoaded != null)
        {
            scoresLoaded(_entries);
        }
    }
    
    public void CleanUp()
    {
        GPGManager.loadScoresSucceededEvent -= OnScoresLoaded;
    }
    
    private void _RetrieveScores(bool friendsOnly, GPGLeaderboardTimeScope scope, string leaderboardID)
    {
        _currentLeaderboardID = leaderboardID;
        // Results arrive later through loadScoresSucceededEvent into OnScoresLoaded, not as a
        // return value.
        PlayGameServices.loadScoresForLeaderboard(_currentLeaderboardID, scope, friendsOnly, true);
    }
    
    private void OnScoresLoaded(List<GPGScore> scores)
    {
        // Without a subscriber, the response is dropped entirely, including the follow-up request
        // and the final processing.
        if(scoresLoaded != null)
        {
            // Only the first score is checked, so a response for another leaderboard, such as one
            // asked for by another retriever on the shared event, is ignored. An empty response
            // skips the check and goes straight to _CheckIfMoreAreNeeded.
            if(scores.Count > 0)
            {
                GPGScore thisScore = scores[0];
                if(thisScore.leaderboardId != _currentLeaderboardID)
                {
                    return;
                }
            }
            foreach(GPGScore score in scores)
            {
                // A player already in the list keeps their first entry. A friend from the
                // friends-only response therefore stays flagged as a friend when the all-players
                // response repeats them.
                if(!ExistsInEntryList(score))
                {
                    bool isFriend = !_disableScopeIncrease;
                    _entries.Add(new ScoreEntry(score.displayName, (long)score.value, score.playerId, isFriend, (int)score.rank, score.leaderboardId));
                }
            }
            
            _CheckIfMoreAreNeeded(scores);
        }
    }
    
    private bool ScoreIsFromLocalPlayer(GPGScore score)
    {
        return score.playerId == getLocalPlayerID();
    }
    
    private void _CheckIfMoreAreNeeded(List<GPGScore> scores)
    {
        // The flag is set before the request is sent. So the all-players request is made at most
        // once per LoadScores, and its response always takes the else branch.
        if(_entries.Count < 5 && !_disableScopeIncrease)
        {
			_disableScopeIncrease = true;
			_RetrieveScores(false, GPGLeaderboardTimeScope.ThisWeek, _currentLeaderboardID);
        }
        else
        {
            // The local entry is tagged and deduplicated, then taken out of _entries so
            // OnFinishedLoadingWeeklyScores can rebuild the list around it. It keeps isLocalPlayer
            // when it is added back.
            TagLocalPlayer();
            RemoveDuplicateEntriesForPlayerID(getLocalPlayerID());
            string plrID = getLocalPlayerID();
            ScoreEntry localPlayerScoreEntry = _entries.Find(delegate(ScoreEntry x){
                return x.playerID == plrID;
            });
            
            if(localPlayerScoreEntry != null)
            {
                _entries.Remove(localPlayerScoreEntry);
            }
            
            OnFinishedLoadingWeeklyScores(localPlayerScoreEntry);
        }
    }
    
    private bool ExistsInEntryList(GPGScore score)
    {
        if(_entries.Count == 0)
        {
            return false;
        }
        ScoreEntry foundScore = _entries.Find(delegate(ScoreEntry x)
        {            
            return x.playerID == score.playerId;
        });
        
        if(foundScore != null)
        {
            return true;
        }
        
        return false;
    }
    
    private void OnFinishedLoadingWeeklyScores(ScoreEntry localPlrScore)
    {
        FilterEntries();
        RemoveDuplicateEntries();
        if(localPlrScore != null)
        {
            //get scores that are BETTER than the Local Player
            List<ScoreEntry> betterScoresQuery = _entries.FindAll(delegate (ScoreEntry x) {
                return x.score > localPlrScore.score;
            });
            
            //get scores that are WORSE than the Local Player
            List<ScoreEntry> worseScoresQuery = _entries.FindAll(delegate (ScoreEntry x) {
                // Scores tied with the local score count as worse, so they are placed below the
                // player.
                return x.score <= localPlrScore.score;
            });
            
            //sort from smallest value to largest value
            betterScoresQuery.Sort(delegate(ScoreEntry x, ScoreEntry y) {
                return x.score.CompareTo(y.score);
            });
            
            //sort from smallest value to largest values
            worseScoresQuery.Sort(delegate(ScoreEntry x, ScoreEntry y) {
                return x.score.CompareTo(y.score);
            });
            
            //reverse list so that largest values are first (making the next operation give you the closest entries, and pad with lower elements if necessary)
            worseScoresQuery.Reverse();
            
            // Example with no friends: local 500, better [600, 700, 900] and worse [400, 100].
            // This takes 600 and 700 above and 400 and 100 below, five entries in all. After
            // SortEntries the list is 700, 600, 500, 400, 100, and 900 is left out.
            List<ScoreEntry> outscores = new List<ScoreEntry>();
            outscores.Add(localPlrScore);
            
            // GrabFriendOrTop takes any friend first, so a friend far above can be chosen over a
            // closer non-friend.
            ScoreEntry entry = GrabFriendOrTop(betterScoresQuery);
            if(entry != null)
            {
                outscores.Add(entry);
                entry = GrabFriendOrTop(betterScoresQuery);
                if(entry != null)
                {
                    outscores.Add(entry);
                }
            }
            
            entry = GrabFriendOrTop(worseScoresQuery);
            if(entry != null)
            {
                outscores.Add(entry);

                entry = GrabFriendOrTop(worseScoresQuery);
                if(entry != null)
                {
                    outscores.Add(entry);
                }
            }
            
            // Filling alternates between the lists, starting with betterScoresQuery, and a turn on
            // an empty list adds nothing. Example: local 500 with better [600, 700, 900] and worse
            // empty ends with four entries, because the loop stops once both lists are empty.
            if(outscores.Count < 5)
            {
                bool takefromLower = true;
                while(outscores.Count < 5)
                {
                    ScoreEntry nextEntry = null;
                    if(takefromLower)
                    {
                        nextEntry = GrabFriendOrTop(betterScoresQuery);
                    } 
                    else
                    {
                        nextEntry = GrabFriendOrTop(worseScoresQuery);
                    }
                    if(nextEntry != null)
                    {
                        outscores.Add(nextEntry);
                    }
                    takefromLower = !takefromLower;
                    if(betterScoresQuery.Count == 0 && worseScoresQuery.Count == 0)
                    {
                        break;
                    }
                }
            }
            
            _entries = outscores;
            SortEntries();
            TagLocalPlayer();
        
        }
        else
        {
            SortEntries();
            CullEntries();
            TagLocalPlayer();
        }
        scoresLoaded(_entries);
    }
    
    /// <summary>
    /// Removes and returns the first friend in list order, else the first entry, or returns null
    /// for an empty list. The removal is what lets repeated calls walk outward from the local
    /// score.
    /// </summary>
    private ScoreEntry GrabFriendOrTop(List<ScoreEntry> scores)
    {
        ScoreEntry entry = scores.Find(delegate(ScoreEntry x)
        {
            return x.isFriend == true;
        });
        
        //if a friend cannot be found, take the first entry
        if(entry == null)
        {
            if(scores.Count > 0)
            {
                entry = scores[0];
                scores.Remove(entry);
                return entry;
            }
            return null;
        }
        
        scores.Remove(entry);
        return entry;
    }
    
    private void TagLocalPlayer()
    {
        string plrID = getLocalPlayerID();
        
        ScoreEntry locPlrEntry = _entries.Find(delegate (ScoreEntry x) {
            return x.playerID == plrID;
        });
        
        if(locPlrEntry != null)
        {
            locPlrEntry.isLocalPlayer = true;
        }
    }
    
    /// <summary>
    /// Drops entries whose leaderboard ID differs from the current one. It collects them first, so
    /// the list is not changed while FindAll scans it.
    /// </summary>
    private void FilterEntries()
    {
        var filteredEntries = _entries.FindAll(delegate(ScoreEntry x)
        {
            return x.leaderboardID != _currentLeaderboardID;
        });

        foreach(ScoreEntry r in filteredEntries)
        {
            _entries.Remove(r);
        }
    }
    
    /// <summary>
    /// Sorts ascending by score, then reverses, so the highest score comes first. The order among
    /// equal scores is not fixed.
    /// </summary>
    private void SortEntries()
    {
        _entries.Sort(delegate(ScoreEntry x, ScoreEntry y)
        {
            return x.score.CompareTo(y.score);
        });
        _entries.Reverse();
    }
    
    /// <summary>
    /// Keeps at most five entries. It takes the top five when the local player is absent or in the
    /// top two places. Otherwise it takes a window starting two places above the player. Example:
    /// with eight entries and the player at index 6, indices 4 to 7 are kept, only four, because
    /// the window is cut at the end of the list.
    /// </summary>
    private void CullEntries()
    {
        RemoveDuplicateEntries();
        if(_entries.Count <= 5)
        {
            return;
        }
        
        string plrID = getLocalPlayerID();
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // Off device, this is the first ID in _LoadMockData's list, so culling centres on that
            // entry.
            plrID = "123493340"; //mock player id
        }
        
        var localPlrEntryQuery = _entries.FindAll(delegate(ScoreEntry x)
        {
            return x.playerID == plrID;
        });
        
        if(localPlrEntryQuery.Count == 0)
        {
            _entries = _entries.GetRange(0, Mathf.Min(5, _entries.Count));
            return;
        }
        
        
        int locPlrIndex = _entries.FindIndex(delegate(ScoreEntry x)
        {
            return x.playerID == plrID;
        });
        
        if(locPlrIndex - 2 >= 0)
        {
            _entries = _entries.GetRange(locPlrIndex - 2, Mathf.Min(5, _entries.Count - (locPlrIndex-2)));
            return;
        }
        
        if(locPlrIndex - 2 < 0)
        {
            _entries = _entries.GetRange(0, Mathf.Min(5, _entries.Count));
            return;
        }
    }
    
    private void RemoveDuplicateEntries()
    {
        //somehow our local player has more than one scorerecord. Lets find it and kill the dupes

        
        //--------- De-dupe scores
        string plrID = getLocalPlayerID();
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            plrID = "123493340";
        }
        
        RemoveDuplicateEntriesForPlayerID(plrID);

        // The IDs are copied first because RemoveDuplicateEntriesForPlayerID removes from
        // _entries, and a foreach over _entries would throw once the list changed.
        List<string> playerIDsFound = new List<string>();
        
        foreach(ScoreEntry entry in _entries)
        {
            playerIDsFound.Add(entry.playerID);
        }
        
        foreach(string id in playerIDsFound)
        {
            RemoveDuplicateEntriesForPlayerID(id);
        }
    }
    
    /// <summary>
    /// Keeps the last entry with the given ID in list order and removes the earlier ones. Remove
    /// matches by reference, since ScoreEntry does not override Equals.
    /// </summary>
    private void RemoveDuplicateEntriesForPlayerID(string plrID)
    {
        var matchingEntriesQuery = _entries.FindAll(delegate(ScoreEntry x)
        {
            return x.playerID == plrID;
        });
        
        if(matchingEntriesQuery.Count > 1)
        {
            for(int i = 0; i < matchingEntriesQuery.Count-1; i++)
            {
                _entries.Remove(matchingEntriesQuery[i]);
            }
        }
    }
    
    private string getLocalPlayerID()
    {
        return PlayGameServices.getLocalPlayerInfo().playerId;
    }
}

/// <summary>
/// One row of the leaderboard view. isLocalPlayer starts false and is set only by TagLocalPlayer.
/// </summary>
public class ScoreEntry
{
    public long score;
    public int rank;
    public string displayName;
    public string playerID;
    public bool isLocalPlayer;
    public string leaderboardID;
    public bool isFriend;
    
    public ScoreEntry (string displayName, long score, string playerID, bool friend, int scoreRank, string boardID)
    {
        this.score = score;
        this.displayName = displayName;
        this.playerID = playerID;
        this.isLocalPlayer = false;
        this.leaderboardID = boardID;
		isFriend = friend;
        this.rank = scoreRank;
    }
    
    public string formattedScore
    {
        get
        {
            // The n0 format adds group separators and no decimals, following the current culture;
            // for example, 1000000 becomes 1,000,000 in an English culture.
            return score.ToString("n0");
        }
    }
}
