/*
 * Writes the entries of the LeaderboardModel on the same object into paired rank and score labels
 * each time a leaderboard finishes loading. Labels are cleared first, so rows past the entry count
 * stay empty.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LeaderboardModel))]
public class LeaderboardView : MonoBehaviour {

    public List<UILabel> rungLabels = null;
    public List<UILabel> scoreLabels = null;

    private LeaderboardModel _model;

    #region Lifecycle
    void Awake()
    {
        _model = gameObject.GetComponent<LeaderboardModel>();
        Messenger<LeaderboardModel>.AddListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
    }

	void Start () {
	
	}

    void OnDestroy()
    {
        Messenger<LeaderboardModel>.RemoveListener("onFinishedLoadingLeaderboard", OnLeaderboardLoaded);
    }
    #endregion

    #region Helper Methods
    /// <summary>
    /// The model argument is not checked, so a load event from any model rebuilds from this
    /// object's own model.
    /// </summary>
    private void OnLeaderboardLoaded(LeaderboardModel model)
    {
        BuildLabels();
    }

    private void BuildLabels()
    {
        ClearLabels();

        //fill in labels
        List<ScoreEntry> entries = _model.GetInGameLeaderboardList();

        // Requires no more entries than there are labels in each list.
        for (int i = 0; i < entries.Count; i++)
        {
            // The bracketed hex codes are NGUI color tags: the rank number is drawn gold and the
            // name white, as in "1. Name".
            string rung = "[FFCB1C]" + (i + 1) + ". [FFFFFF]" +entries[i].displayName;
            rungLabels[i].text = rung;
            scoreLabels[i].text = entries[i].formattedScore;
        }
    }

    private void ClearLabels()
    {
        // Walks rungLabels' length, so scoreLabels must be at least as long.
        for (int i = 0; i < rungLabels.Count; i++)
        {
            rungLabels[i].text = string.Empty;
            scoreLabels[i].text = string.Empty;
        }
    }
    #endregion
}
