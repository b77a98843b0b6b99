// Stand-in for Prime31's PlayGameServices (Android): an in-memory sign-in, leaderboard and achievement service.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayGameServices
{
    // Host: who signs in on this device.
    public static string localPlayerId;
    public static string localPlayerName;

    // The step count given to an achievement the service first hears of.
    const int AchievementSteps = 100;

    static bool signedIn;

    // Host: the service's screens asked for, in order ("showAchievements", "showLeaderboards",
    // "showLeaderboard <id> <timeScope>").
    public static readonly List<string> shownViews = new List<string>();

    // leaderboard id -> rows in submission order, one per player holding that player's best.
    static readonly Dictionary<string, List<GPGScore>> _leaderboards = new Dictionary<string, List<GPGScore>>();
    // every achievement touched, in the order first touched.
    static readonly List<GPGAchievementMetadata> _achievements = new List<GPGAchievementMetadata>();

    static PlayGameServices()
    {
        Clear();
        Engine.Resetting += Clear;
    }

    static void Clear()
    {
        localPlayerId = "local-player";
        localPlayerName = "Player";
        signedIn = false;
        shownViews.Clear();
        _leaderboards.Clear();
        _achievements.Clear();
    }

    // The licence check never passes: the plug-in has no key here. A player who has signed in
    // already is signed in again silently.
    public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication = true, bool pauseUnityWhileShowingFullScreenViews = true)
    {
        GPGManager.RaiseLicenseCheckFailed();
        if (signedIn)
        {
            GPGManager.RaiseAuthenticationSucceeded(localPlayerId);
        }
    }

    public static void authenticate()
    {
        signedIn = true;
        GPGManager.RaiseAuthenticationSucceeded(localPlayerId);
    }

    // Signed out, the info has no id or name.
    public static GPGPlayerInfo getLocalPlayerInfo()
    {
        if (!signedIn)
        {
            return new GPGPlayerInfo();
        }
        return new GPGPlayerInfo { playerId = localPlayerId, name = localPlayerName };
    }

    // Ignored while signed out, as by the service.
    public static void submitScore(string leaderboardId, long score)
    {
        if (!signedIn)
        {
            return;
        }
        AddScoreForPlayer(leaderboardId, localPlayerId, localPlayerName, score);
    }

    // Host: puts another player's score on a leaderboard (kept only if it beats their best).
    public static void AddScoreForPlayer(string leaderboardId, string playerId, string displayName, long score)
    {
        List<GPGScore> rows;
        if (!_leaderboards.TryGetValue(leaderboardId, out rows))
        {
            rows = new List<GPGScore>();
            _leaderboards[leaderboardId] = rows;
        }
        GPGScore row = rows.Find(r => r.playerId == playerId);
        if (row == null)
        {
            rows.Add(new GPGScore { leaderboardId = leaderboardId, playerId = playerId, displayName = displayName, value = score });
        }
        else if (score > row.value)
        {
            row.value = score;
            row.displayName = displayName;
        }
    }

    // Answers on the next frame through GPGManager.loadScoresSucceededEvent, best first, rank 1 = best (ties
    // share a rank). Every score of this session counts for every time scope. The local player has
    // no circles here, so a social load holds the local player's own row only; the whole board is
    // answered, personalWindow or not. Nothing answers while signed out.
    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
    {
        if (!signedIn)
        {
            return;
        }
        List<GPGScore> board;
        if (!_leaderboards.TryGetValue(leaderboardId, out board))
        {
            board = new List<GPGScore>();
        }
        // OrderByDescending is stable: equal scores keep the order they were first posted in.
        var scores = new List<GPGScore>();
        int rank = 0;
        foreach (GPGScore row in board.Where(r => !isSocial || r.playerId == localPlayerId).OrderByDescending(r => r.value))
        {
            if (scores.Count == 0 || row.value < scores[scores.Count - 1].value)
            {
                rank = scores.Count + 1;
            }
            scores.Add(new GPGScore
            {
                leaderboardId = leaderboardId,
                playerId = row.playerId,
                displayName = row.displayName,
                rank = rank,
                value = row.value
            });
        }
        GPGManager.RaiseLoadScoresSucceeded(scores);
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        shownViews.Add("showLeaderboard " + leaderboardId + " " + timeScope);
    }

    public static void showLeaderboards()
    {
        shownViews.Add("showLeaderboards");
    }

    public static void showAchievements()
    {
        shownViews.Add("showAchievements");
    }

    // No toasts are shown here.
    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
    {
    }

    public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset)
    {
    }

    // Steps add up to the achievement's step count, which unlocks it. Ignored while signed out.
    public static void incrementAchievement(string achievementId, int numSteps)
    {
        if (!signedIn)
        {
            return;
        }
        GPGAchievementMetadata achievement = Touch(achievementId);
        if (achievement.state == 0)
        {
            return;
        }
        achievement.completedSteps = Mathf.Clamp(achievement.completedSteps + numSteps, 0, achievement.numberOfSteps);
        if (achievement.completedSteps >= achievement.numberOfSteps)
        {
            achievement.state = 0;
        }
    }

    // Ignored while signed out.
    public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
    {
        if (!signedIn)
        {
            return;
        }
        GPGAchievementMetadata achievement = Touch(achievementId);
        achievement.completedSteps = achievement.numberOfSteps;
        achievement.state = 0;
    }

    // A copy of each achievement touched so far, in the order first touched.
    public static List<GPGAchievementMetadata> getAllAchievementMetadata()
    {
        var list = new List<GPGAchievementMetadata>();
        foreach (GPGAchievementMetadata a in _achievements)
        {
            list.Add(new GPGAchievementMetadata
            {
                achievementId = a.achievementId,
                completedSteps = a.completedSteps,
                numberOfSteps = a.numberOfSteps,
                state = a.state
            });
        }
        return list;
    }

    static GPGAchievementMetadata Touch(string achievementId)
    {
        GPGAchievementMetadata achievement = _achievements.Find(a => a.achievementId == achievementId);
        if (achievement == null)
        {
            achievement = new GPGAchievementMetadata
            {
                achievementId = achievementId,
                completedSteps = 0,
                numberOfSteps = AchievementSteps,
                state = 1
            };
            _achievements.Add(achievement);
        }
        return achievement;
    }
}
