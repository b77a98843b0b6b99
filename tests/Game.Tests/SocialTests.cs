/*
 * Checks sign-in, the in-game leaderboard window and the stat trackers against the test doubles of
 * PlayGameServices. SocialScene holds the shared setup: Board seeds scores on the Classic board,
 * Load registers and loads a scene whose builder fills the static Keeper, Panel and View fields,
 * PlayGame runs and ends one game, and Best reads a board back through the load-scores event.
 * Every test calls Board before Load, and PlayGame and the assertions use the Keeper that the last
 * Load built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sign-in, leaderboards and stats.</summary>
public class SocialTests : GameTest
{
    static readonly string Classic = SocialGamingManager.LEADERBOARD_CLASSIC;

    [Fact]
    public void SignInLoadsTheBoardAroundThePlayerAndShowsIt()
    {
        // With 450, the local player sits between P3 (400) and P4 (500).
        SocialScene.Board(450);
        var names = new List<string>();
        // Collects every name the sign-in message carries, so a second sign-in would show as a
        // second entry.
        Messenger<string>.AddListener("playerSignedIn", names.Add);
        SocialScene.Load(withPanel: true);
        Run(0.1f);

        Assert.Equal(new[] { "Me" }, names);
        Assert.True(SocialGamingManager.IsSignedin);
        Assert.True(SocialScene.Panel.activeSelf);
        // The window holds the two rows above and the two below the player, in descending score
        // order; the numbers 1 to 5 count rows of the window, not board ranks, since P5 is third
        // on the board.
        Assert.Equal(new[] { "[FFCB1C]1. [FFFFFF]P5", "[FFCB1C]2. [FFFFFF]P4", "[FFCB1C]3. [FFFFFF]Me", "[FFCB1C]4. [FFFFFF]P3", "[FFCB1C]5. [FFFFFF]P2" },
            SocialScene.View.rungLabels.Select(l => l.text));
        // The second row is P4, with 500.
        Assert.Equal("500", SocialScene.View.scoreLabels[1].text);
        // The score to beat is the row above the player, then the next one once it is passed.
        ScoreData score = SocialScene.Keeper.GetComponent<ScoreData>();
        // 500 is P4's score, the row just above the player's 450.
        Assert.Equal(500, score.highscore);
        Messenger<int>.Invoke("scoredata_addToScore", 520);
        // 520 passes 500, so the target moves up to P5's 600.
        Assert.Equal(600, score.highscore);

        score.OnEndGame();
        // Ending the game submits 520, which replaces 450 as the player's best.
        Assert.Equal(520, SocialScene.Best(Classic));
        SocialScene.Keeper.AddComponent<GameOverLeaderboardButton>().SendMessage("OnClick");
        // The button opens the Classic board for all time.
        Assert.Equal(new[] { "showLeaderboard " + Classic + " AllTime" }, PlayGameServices.shownViews);
    }

    [Theory]
    [InlineData(850L, "Me,P7,P6,P5,P4")]
    [InlineData(50L, "P3,P2,P1,P0,Me")]
    [InlineData(-1L, "P7,P6,P5,P4,P3")]
    public void TheBoardIsFiveRowsAroundThePlayer(long local, string expected)
    {
        // With 850, the player heads the list and the four highest others follow; with 50, the
        // player comes last under the four lowest; with -1 there is no entry, so the window is
        // simply the top five.
        SocialScene.Board(local);
        SocialScene.Load(withPanel: false);
        Run(0.1f);

        LeaderboardModel model = SocialScene.Keeper.GetComponent<LeaderboardModel>();
        Assert.True(model.isLoaded);
        List<ScoreEntry> rows = model.GetInGameLeaderboardList();
        Assert.Equal(expected, string.Join(",", rows.Select(r => r.displayName)));
        // Exactly one row is marked local when the player has a score, and none when the player
        // has no score.
        Assert.Equal(local >= 0 ? "Me" : null, rows.SingleOrDefault(r => r.isLocalPlayer)?.displayName);
    }

    [Fact]
    public void TrackersKeepTheirRecordsAndSubmitThem()
    {
        // Earlier totals already sit in PlayerPrefs, so the trackers have to add to them rather
        // than start over.
        PlayerPrefs.SetInt("Records_GamesPlayed", 221);
        PlayerPrefs.SetInt("Records_TimePlayed", 35998);
        SocialScene.Board(-1);
        SocialScene.Load(withPanel: false);
        SocialScene.PlayGame(2.5f, tricks: 3);

        // One game of 2.5 s with 3 tricks gives games 221 + 1 = 222, time 35998 + 2 = 36000,
        // longest game 2, biggest combo 4 and most tricks 3.
        Assert.Equal(new long[] { 222, 36000, 2, 4, 3 }, SocialScene.Records.Select(SocialScene.Best));
        // The service knows only the two listed achievements, and each has state 0.
        Assert.All(PlayGameServices.getAllAchievementMetadata(), a => Assert.Equal(0, a.state));
        Assert.Equal(new[] { SocialGamingManager.AWARD_DONT_QUIT, SocialGamingManager.AWARD_PATIENCE },
            PlayGameServices.getAllAchievementMetadata().Select(a => a.achievementId));

        // A shorter game with fewer tricks only adds to the totals.
        SocialScene.Load(withPanel: false);
        // The totals grow to 223 games and 36001 seconds, while the records 2, 4 and 3 stay, since
        // 1.5 s and 2 tricks beat none of them.
        SocialScene.PlayGame(1.5f, tricks: 2);
        // The same values, read straight from the trackers rather than from the service.
        Assert.Equal(new[] { 223, 36001, 2, 4, 3 }, new[] { GamesPlayedTracker.GetGamesPlayed(), TimePlayedTracker.GetTimePlayed(),
            LongestGameTracker.GetLongestGame(), BiggestComboTracker.GetBiggestCombo(), MostTricksInGameTracker.GetMostTricks() });
    }
}

static class SocialScene
{
    /// <summary>
    /// Keeper is reassigned on every load; View and Panel are assigned only when withPanel is true.
    /// </summary>
    public static GameObject Keeper, Panel;
    public static LeaderboardView View;
    public static readonly string[] Records = { SocialGamingManager.LEADERBOARD_GAMES_PLAYED, SocialGamingManager.LEADERBOARD_TIME_PLAYED,
        SocialGamingManager.LEADERBOARD_LONGEST_GAME, SocialGamingManager.LEADERBOARD_BEST_COMBO, SocialGamingManager.LEADERBOARD_MOST_TRICKS_IN_A_GAME };

    /// <summary>Players P0..P7 scored 100..800 on the Classic board; the local player "Me" scored local (none if negative).</summary>
    public static void Board(long local)
    {
        PlayGameServices.localPlayerName = "Me";
        // Ids are lower-case p0..p7, display names are P0..P7, and scores run from 100 to 800.
        for (int i = 0; i < 8; i++) PlayGameServices.AddScoreForPlayer(SocialGamingManager.LEADERBOARD_CLASSIC, "p" + i, "P" + i, (i + 1) * 100);
        if (local >= 0) PlayGameServices.AddScoreForPlayer(SocialGamingManager.LEADERBOARD_CLASSIC, PlayGameServices.localPlayerId, "Me", local);
    }

    /// <summary>A scene as the game's holds: the social manager (kept across loads), the score keeper and its leaderboard panel.</summary>
    public static void Load(bool withPanel)
    {
        // The builder runs when the level loads, so a second Load builds a fresh set of trackers
        // and a fresh keeper.
        Engine.AddScene("Board", () =>
        {
            // The manager is created only when no object tagged socialGamingManager exists, so a
            // second Load reuses the one kept across loads.
            if (GameObject.FindGameObjectWithTag("socialGamingManager") == null)
            {
                GameObject manager = new GameObject("socialGamingManager") { tag = "socialGamingManager" };
                manager.AddComponent<SocialGamingManager>();
            }
            GameObject trackers = new GameObject("trackers");
            trackers.AddComponent<GamesPlayedTracker>();
            trackers.AddComponent<TimePlayedTracker>();
            trackers.AddComponent<LongestGameTracker>();
            trackers.AddComponent<BiggestComboTracker>();
            trackers.AddComponent<MostTricksInGameTracker>();
            new GameObject("pauseTrigger") { tag = "pauseTrigger" }.AddComponent<PauseManager>();
            new GameObject("ComboMonitor").AddComponent<ComboMonitor>();
            Keeper = new GameObject("scoreKeeper") { tag = "scoreKeeper" };
            Keeper.AddComponent<LeaderboardModel>();
            Keeper.AddComponent<ScoreData>();
            if (withPanel)
            {
                View = Keeper.AddComponent<LeaderboardView>();
                View.rungLabels = new List<UILabel>();
                View.scoreLabels = new List<UILabel>();
                // Five label pairs, one for each row of the window.
                for (int i = 0; i < 5; i++)
                {
                    View.rungLabels.Add(new GameObject("rung").AddComponent<UILabel>());
                    View.scoreLabels.Add(new GameObject("score").AddComponent<UILabel>());
                }
                LeaderboardLoaderHelper helper = new GameObject("loader").AddComponent<LeaderboardLoaderHelper>();
                // The loader targets the keeper's model and the panel; the first test expects the
                // panel to be active once sign-in has loaded the board.
                helper.targetModel = Keeper.GetComponent<LeaderboardModel>();
                Panel = new GameObject("panel");
                helper.targetObject = Panel;
            }
        });
        Application.LoadLevel("Board");
    }

    /// <summary>Plays for the given seconds with one combo of the given tricks, then ends the game as GameFlowControl.EndGame does.</summary>
    public static void PlayGame(float seconds, int tricks)
    {
        GameTest.Run(seconds);
        for (int i = 0; i < tricks; i++) ComboMonitor.Instance.AddLink(new ComboChainLink("trick" + i));
        Keeper.GetComponent<ScoreData>().OnEndGame();
        Messenger.Invoke("GameHasEnded");
    }

    /// <summary>The local player's best on a board, as the service answers it.</summary>
    public static long Best(string board)
    {
        // Stays -1 if the scores event does not fire within the step.
        long best = -1;
        // Single throws unless the local player appears exactly once in the returned scores.
        Action<List<GPGScore>> read = scores => best = scores.Single(s => s.playerId == PlayGameServices.localPlayerId).value;
        GPGManager.loadScoresSucceededEvent += read;
        PlayGameServices.loadScoresForLeaderboard(board, GPGLeaderboardTimeScope.AllTime, false, false);
        // One frame gives the service time to answer; the handler is then removed, so later loads
        // do not write to this call's local.
        Engine.Step(1f / 30f);
        GPGManager.loadScoresSucceededEvent -= read;
        return best;
    }
}
