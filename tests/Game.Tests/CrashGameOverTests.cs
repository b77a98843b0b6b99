/*
 * Loads the Classic level through CrashScene and crashes the player to check revival targets, ring
 * bonuses, the crash glide, end-of-game awards and the game-over screen. CrashScene.Load registers
 * the scene, lets a caller edit prefabs through beforeLoading, and adds the game-over screen's
 * buttons to its prefab. It then loads the level and steps frames until the game has started;
 * BossScene.Load builds on it. All and Find look up untagged objects by exact name, and Score
 * reads the ScoreData on the object tagged scoreKeeper.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTest;

/// <summary>The Classic scene with what the game's prefabs add for a crash: the game-over screen's
/// buttons.</summary>
static class CrashScene
{
    public static PlayerControl Load(bool revival = true, System.Action beforeLoading = null)
    {
        ClassicScene.Register();
        // The hook runs after the scene is registered and before any prefab is edited or the level
        // loaded.
        if (beforeLoading != null) beforeLoading();
        GameObject screen = ClassicScene.GameOverScreenPrefab;
        Child(screen, "retry").AddComponent<GameOverRetryButton>();
        Child(screen, "main").AddComponent<GameOverMainButton>();
        Child(screen, "leaderboard").AddComponent<GameOverLeaderboardButton>();
        GameOverAwardsButton awards = Child(screen, "awards").AddComponent<GameOverAwardsButton>();
        awards.statusText = Child(awards.gameObject, "status").AddComponent<UILabel>();
        awards.classicObject = Child(awards.gameObject, "classic");
        awards.redObject = Child(awards.gameObject, "red");

        Application.LoadLevel("Classic");
        // The revival flag is set on the loaded GameFlowControl before any frame has run.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().allowPlayerRevives = revival;
        Input.acceleration = Vector3.zero;
        // At most 120 steps of 1/30 s (4 s of game time) are taken; if the game has not started by
        // then, the loop stops and the player is returned anyway.
        for (int i = 0; i < 120 && !GameFlowControl.GameHasStarted; i++) Engine.Step(1f / 30f);
        return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
    }

    public static List<GameObject> All(string name)
    {
        // Only untagged objects are searched, so tagged ones such as bosses need a tag lookup
        // instead.
        return new List<GameObject>(GameObject.FindGameObjectsWithTag("Untagged")).FindAll(go => go.name == name);
    }

    public static GameObject Find(string name)
    {
        List<GameObject> found = All(name);
        // With several matches the last one found is returned, which the tests treat as the
        // newest; with none it returns null.
        return found.Count > 0 ? found[found.Count - 1] : null;
    }

    public static ScoreData Score
    {
        get { return GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>(); }
    }
}

public class CrashGameOverTests : GameTest
{
    /// <summary>Puts the target the last crash made at the given distance right of the player.</summary>
    static RevivalTarget TargetAt(PlayerControl player, float offset)
    {
        // Throws if no crash has made a revival target, since Find then returns null.
        RevivalTarget target = CrashScene.Find("RevivalTarget(Clone)").GetComponent<RevivalTarget>();
        target.transform.position = player.transform.position + new Vector3(offset, 0f, 0f);
        return target;
    }

    [Fact]
    public void CrashOffTheBullseyeAddsTheRingBonusAndEndsTheGameOnTheAwardScreen()
    {
        PlayerControl player = CrashScene.Load();
        int ended = 0;
        Messenger.AddListener("GameHasEnded", () => ended++);
        CrashScene.Score.AddBonusToScore(1000);
        player.CrashAndBurn();
        // At 0.8 to the right the target pays a 20% ring bonus: 1000 + 200 = 1200, and there is no
        // revival.
        TargetAt(player, 0.8f);
        Run(1.5f);
        Assert.Equal(PlayerState.Crashing, player.playerState);
        Assert.Null(GameObject.FindGameObjectWithTag("enemySpawner"));
        Run(3f);
        Assert.False(player.gameObject.activeSelf);
        Assert.True(GameFlowControl.IsGameOver);
        Assert.Equal(1, ended);
        Assert.Null(GameObject.FindGameObjectWithTag("pauseTrigger"));
        // The bonus is added once the player is gone and the game has ended, with GameHasEnded
        // fired exactly once.
        Assert.Equal(1200, CrashScene.Score.score);
        Run(2.5f);
        Assert.True(CrashScene.Find("UI_AwardScreen(Clone)").activeSelf);
    }

    [Fact]
    public void BullseyeRevivesOnceThenTheThirtyPercentRingPaysAndKills()
    {
        PlayerControl player = CrashScene.Load();
        int revived = 0;
        List<int> unlocked = new List<int>();
        Messenger.AddListener("PlayerRevived", () => revived++);
        Messenger<int>.AddListener("update_unlock_award", id => unlocked.Add(id));
        CrashScene.Score.AddBonusToScore(1000);
        player.CrashAndBurn();
        // An offset of 0.1 hits the bullseye and revives the player once, first invincible and
        // active again by 8.8 s.
        RevivalTarget first = TargetAt(player, 0.1f);
        Run(4.2f);
        Assert.Equal(1, revived);
        Assert.True(first.reviveSequencer.activeSelf);
        Assert.NotNull(GameObject.FindGameObjectWithTag("enemySpawner"));
        Assert.Equal(PlayerState.Invincible, player.playerState);
        Run(4.6f);
        Assert.Equal(PlayerState.Active, player.playerState);

        player.CrashAndBurn();
        RevivalTarget second = TargetAt(player, 0.1f);
        // The second crash's target shows its bonus target instead of offering a second revival.
        Assert.True(second.bonusTarget.activeSelf);
        Run(3.9f);
        Assert.Equal(PlayerState.Crashing, player.playerState);
        Run(0.3f);
        Assert.Equal(1, revived);
        Assert.False(player.gameObject.activeSelf);
        Assert.True(second.bonusSequencer.activeSelf);
        // 1300 is 1000 plus the 30% ring bonus, which also unlocks award 30.
        Assert.Equal(1300, CrashScene.Score.score);
        Assert.Contains(30, unlocked);
    }

    [Fact]
    public void CrashingPlayerSlowsToAStopOverTheCrashTime()
    {
        PlayerControl player = CrashScene.Load();
        player.transform.position = new Vector3(-7f, 0f, 0f);
        // The heading of 10 units to the right sets the direction and speed of the glide.
        player.lastHeading = new Vector3(10f, 0f, 0f);
        player.CrashAndBurn();
        TargetAt(player, 12f);
        // The player holds at x −7 for the first second, reaches about −4.7 at 1.5 s and about 0.7
        // at 3.8 s.
        Run(1f);
        Assert.Equal(-7f, player.transform.position.x, 2);
        Run(0.5f);
        Assert.Equal(-4.7f, player.transform.position.x, 1);
        Run(2.3f);
        Assert.InRange(player.transform.position.x, 0.6f, 0.8f);
        float x = player.transform.position.x;
        Run(0.1f);
        // In the next 0.1 s it moves less than 0.05 while still crashing, so it has almost
        // stopped.
        Assert.InRange(player.transform.position.x - x, 0f, 0.05f);
        Assert.Equal(PlayerState.Crashing, player.playerState);
    }

    [Theory]
    [InlineData(1.2f, 1100)]
    [InlineData(2f, 1000)]
    public void OuterRingAndMissPayTenPercentOrNothing(float offset, int score)
    {
        PlayerControl player = CrashScene.Load();
        CrashScene.Score.AddBonusToScore(1000);
        player.CrashAndBurn();
        TargetAt(player, offset);
        Run(4.2f);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(score, CrashScene.Score.score);
    }

    [Theory]
    [InlineData(false, false, 0.3f)]
    [InlineData(true, true, 1f)]
    public void WithoutRevivalOrDuringABossThePlayerDiesAfterTheShortDelay(bool revival, bool boss, float delay)
    {
        PlayerControl player = CrashScene.Load(revival);
        if (boss)
        {
            GameObject b = new GameObject("boss");
            b.tag = "boss";
            b.AddComponent<BossSpawnHandler>().spawnLocations = new List<GameObject>();
            // One step lets the new boss register before the crash.
            Engine.Step(1f / 30f);
        }
        player.CrashAndBurn();
        Assert.Null(CrashScene.Find("RevivalTarget(Clone)"));
        // Death comes 0.3 s after the crash without revival and 1 s after it with a boss; the boss
        // and all pick-ups are removed with it.
        Run(delay - 0.1f);
        Assert.Equal(PlayerState.Crashing, player.playerState);
        Run(0.2f);
        Assert.False(player.gameObject.activeSelf);
        Assert.True(GameFlowControl.IsGameOver);
        Assert.Equal(0, BossSpawnHandler.BOSS_COUNT);
        Assert.Null(GameObject.FindGameObjectWithTag("boss"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("pickUp"));
    }

    [Theory]
    [InlineData(30000, 65, 7)]
    [InlineData(250000, 75, 16)]
    [InlineData(100, 105, 22)]
    public void EndOfGameAwardsFollowTheFinalScoreAndTheComboBands(int score, int combo, int award)
    {
        PlayerControl player = CrashScene.Load(false);
        List<int> unlocked = new List<int>(), progressed = new List<int>();
        Messenger<int>.AddListener("update_unlock_award", id => unlocked.Add(id));
        Messenger<int, int>.AddListener("update_award_delta", (id, delta) => progressed.Add(id));
        CrashScene.Score.AddBonusToScore(score);
        CrashScene.Score.currentCombo = combo;
        player.CrashAndBurn();
        Run(0.5f);
        // Each row unlocks exactly one award, picked by final score and combo band.
        Assert.Equal(new[] { award }, unlocked.ToArray());
        // Progress on award 12 is reported only for a score above 25000.
        Assert.Equal(score > 25000, progressed.Contains(12));
    }

    [Fact]
    public void GameOverScreenShowsTheRunAndItsButtonsWork()
    {
        PlayerPrefs.SetInt("Status_Classic", 2);
        ReviewRequestPlugin.reviewDue = true;
        PlayerControl player = CrashScene.Load(false);
        CrashScene.Score.AddBonusToScore(1234);
        player.CrashAndBurn();
        Run(1.5f);
        // Without revival the game-over screen shows instead of the award screen by 1.5 s.
        Assert.Null(CrashScene.Find("UI_AwardScreen(Clone)"));
        GameOverScreenData data = CrashScene.Find("UI_GameOver(Clone)").GetComponent<GameOverScreenData>();
        // The score is shown with a thousands separator and the multiplier with an "x" prefix.
        Assert.Equal("1,234", data.scoreLabel.text);
        Assert.Equal("x0", data.multiplierLabel.text);
        Assert.Equal("0:03", data.timeLabel.text);
        // A review is asked for once, because reviewDue was set before the load.
        Assert.Equal(1, ReviewRequestPlugin.timesAsked);
        GameOverAwardsButton awards = CrashScene.Find("awards").GetComponent<GameOverAwardsButton>();
        Assert.Equal("0 / 3", awards.statusText.text);
        Assert.True(awards.classicObject.activeSelf);
        Assert.False(awards.redObject.activeSelf);

        // The final score is posted as the Classic leaderboard best.
        Assert.Equal(1234, SocialScene.Best(SocialGamingManager.LEADERBOARD_CLASSIC));

        CrashScene.Find("leaderboard").SendMessage("OnClick");
        CrashScene.Find("awards").SendMessage("OnClick");
        // Leaderboard and awards buttons open the matching Play Games views in click order.
        Assert.Equal(new[] { "showLeaderboard LEADERBOARD_CLASSIC_ID AllTime", "showAchievements" }, PlayGameServices.shownViews);

        // Retry reloads Classic with a fresh, running game, the score reset to 0 and one social
        // gaming manager.
        CrashScene.Find("retry").SendMessage("OnClick");
        Run(1f);
        Assert.Equal("Classic", Application.loadedLevelName);
        Assert.False(GameFlowControl.IsGameOver);
        Assert.True(GameObject.FindGameObjectWithTag("Player").activeSelf);
        Assert.Equal(0, CrashScene.Score.score);
        Assert.Single(GameObject.FindGameObjectsWithTag("socialGamingManager"));
    }
}
