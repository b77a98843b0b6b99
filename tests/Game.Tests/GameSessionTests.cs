/*
 * Tests the session flow in the Classic scene: the three-two-one-go countdown, pausing through
 * OnApplicationPause, crash and revive, and game over. GameSessionScene.Load registers and loads
 * the scene, gives the flow controller countdown prefabs that remove themselves after 0.8 s, and
 * sets the device tilt. Copies and Count find live copies by their "(Clone)" name. Listen records
 * messages in arrival order, and AppPause sends the pause message to the object tagged
 * "pauseTrigger".
 */
using System.Collections.Generic;
using Fabric;
using UnityEngine;
using Xunit;

/// <summary>The Classic/CodeRed scene with countdown numbers that vanish after 0.8 s, as the game's do.</summary>
static class GameSessionScene
{
    public static GameFlowControl Load(string level = "Classic")
    {
        ClassicScene.Register();
        Application.LoadLevel(level);
        GameFlowControl flow = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>();
        flow.threePrefab = Number("three");
        flow.twoPrefab = Number("two");
        flow.onePrefab = Number("one");
        flow.goPrefab = Number("go");
        Input.acceleration = new Vector3(0f, -0.63f, -0.92f); // the regular grip at rest
        return flow;
    }

    static GameObject Number(string name)
    {
        GameObject number = Engine.Asset(name);
        number.AddComponent<DestroyObjectAfterElapsedTime>().timeToLive = 0.8f;
        return number;
    }

    /// <summary>Active scene copies of the named prefab.</summary>
    public static List<GameObject> Copies(string prefab)
    {
        List<GameObject> found = new List<GameObject>();
        // Only these two tags are searched, so copies carrying any other tag are not counted.
        foreach (string tag in new[] { "Untagged", "enemySpawner" })
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
                if (go.name == prefab + "(Clone)") found.Add(go);
        return found;
    }

    public static int Count(string prefab)
    {
        return Copies(prefab).Count;
    }

    /// <summary>Unity telling the app it leaves (true) or comes back to (false) the screen.</summary>
    public static void AppPause(bool paused)
    {
        // SendMessage calls the handler by name on that object, the way the engine reports the app
        // losing or regaining the screen.
        GameObject.FindGameObjectWithTag("pauseTrigger").SendMessage("OnApplicationPause", paused);
    }

    public static List<string> Listen(params string[] messages)
    {
        List<string> heard = new List<string>();
        // Each listener captures its own message name, while the shared list keeps the arrival
        // order across all of them.
        foreach (string m in messages) Messenger.AddListener(m, () => heard.Add(m));
        return heard;
    }

    public static PlayerControl Player
    {
        get { return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>(); }
    }
}

public class GameSessionTests : GameTest
{
    [Fact]
    public void SessionCountsDownThreeTwoOneGoThenSpawnsAndStarts()
    {
        GameSessionScene.Load("Classic");
        GameObject intro = new GameObject("intro");
        intro.tag = "playerIntro";
        GameType? begun = null;
        Messenger<GameType>.AddListener("GameSessionBegun", gt => begun = gt);

        // Timeline at 1 s intervals: "three" at 0.5 s; "two" alone at 1.5 s; "one" at 2.5 s with
        // play not yet begun. At 3.5 s come "go", the wave spawner and the pick-up monitor, and
        // the intro object is removed.
        Run(0.5f);
        Assert.Equal(GameType.Classic, begun);
        Assert.Equal(1, GameSessionScene.Count("three"));
        Assert.True(GameSessionScene.Player.waitingOnCountDown);
        Run(1f);
        Assert.Equal(new[] { 0, 1 }, new[] { GameSessionScene.Count("three"), GameSessionScene.Count("two") });
        Run(1f);
        Assert.Equal(1, GameSessionScene.Count("one"));
        Assert.False(GameFlowControl.GameHasStarted);
        Assert.Equal(0, GameSessionScene.Count("WaveSpawner"));

        Run(1f);
        Assert.True(GameFlowControl.GameHasStarted);
        Assert.Equal(1, GameSessionScene.Count("go"));
        Assert.Equal(1, GameSessionScene.Count("WaveSpawner"));
        Assert.Equal(1, GameSessionScene.Count("PickUpMonitor"));
        Assert.False(intro);
        Assert.False(GameSessionScene.Player.waitingOnCountDown);
    }

    [Fact]
    public void PauseStopsPlayAndResumesAfterARealTimeCountdown()
    {
        GameSessionScene.Load();
        PauseAudioListener music = new GameObject("music").AddComponent<PauseAudioListener>();
        music.soundEventName = "theme";
        List<string> heard = GameSessionScene.Listen("GamePaused", "preUnpause", "GameUnpaused");
        // 3.2 s gets past the countdown. The tilt then gives the player sideways input, so play
        // resuming later shows as movement.
        Run(3.2f);
        ScoreData score = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
        PlayerControl player = GameSessionScene.Player;
        Input.acceleration = new Vector3(0.2f, -0.63f, -0.92f);
        Run(0.3f);

        // Pausing sets the time scale to 0. Two more seconds must leave the player position and
        // the score's elapsed time unchanged.
        GameSessionScene.AppPause(true);
        Assert.Equal(new[] { "GamePaused" }, heard);
        Assert.True(PauseManager.instance.isPaused);
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = player.transform.position;
        float played = score.elapsedTime;
        Run(2f);
        Assert.Equal(at, player.transform.position);
        Assert.Equal(played, score.elapsedTime);

        // A pause screen shows the play time so far, leaving out the pause.
        PauseScreenData screen = new GameObject("pause").AddComponent<PauseScreenData>();
        screen.pauseLabel = new GameObject("label").AddComponent<UILabel>();
        Run(0.1f);
        Assert.Equal("0:03", screen.pauseLabel.text);

        // Resuming runs its own countdown on real time. At 2.8 s after resume the game is still
        // paused and the player unmoved; by 3.1 s play is back and the player has moved right.
        GameSessionScene.AppPause(false);
        Assert.Equal("preUnpause", heard[1]);
        Run(0.5f);
        Assert.Equal(1, GameSessionScene.Count("three"));
        Run(1f);
        Assert.Equal(0, GameSessionScene.Count("three")); // gone on real time while game time stands still
        Assert.Equal(1, GameSessionScene.Count("two"));
        Run(1.3f);
        Assert.True(PauseManager.instance.isPaused);
        Assert.Equal(at, player.transform.position);

        Run(0.3f);
        Assert.Equal(new[] { "GamePaused", "preUnpause", "GameUnpaused" }, heard);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(player.transform.position.x > at.x);
        // The pause listener posts exactly one pause and one unpause for its sound event, in that
        // order.
        Assert.Equal(new[] { EventAction.PauseSound, EventAction.UnpauseSound },
            EventManager.Instance.postedEvents.FindAll(e => e.eventName == "theme").ConvertAll(e => e.eventAction));
    }

    [Fact]
    public void LeavingDuringTheCountdownOrTheResumeDoesNotLetPlayRun()
    {
        GameSessionScene.Load();
        List<string> heard = GameSessionScene.Listen("GamePaused", "GameUnpaused");
        // The AppPause at 1 s lands in the intro countdown and is ignored: play still starts and
        // no pause message is heard.
        Run(1f);
        GameSessionScene.AppPause(true); // the intro countdown runs on
        Assert.False(PauseManager.instance.isPaused);
        Run(2.5f);
        Assert.True(GameFlowControl.GameHasStarted);
        Assert.Empty(heard);

        // A quick pause and resume starts the resume countdown, and a pause 1 s into it must hold.
        // After the final resume only one GamePaused and one GameUnpaused have been heard, so the
        // pause during the resume countdown sent no second GamePaused.
        GameSessionScene.AppPause(true);
        GameSessionScene.AppPause(false);
        Run(1f);
        GameSessionScene.AppPause(true); // left again mid-countdown: stays paused
        Run(3f);
        Assert.True(PauseManager.instance.isPaused);
        Assert.Equal(0f, Time.timeScale);
        GameSessionScene.AppPause(false);
        Run(3.1f);
        Assert.False(PauseManager.instance.isPaused);
        Assert.Equal(new[] { "GamePaused", "GameUnpaused" }, heard);
    }

    [Fact]
    public void CrashSwitchesTheSpawnersOffAndClearsDotsReviveSwitchesThemOn()
    {
        GameSessionScene.Load();
        // 4.5 s gets past the countdown and into the first wave.
        Run(4.5f);
        Assert.NotEmpty(CollisionResolver.Instance.allEnemies);
        GameObject spawner = GameObject.FindGameObjectWithTag("enemySpawner");
        GameObject pickUps = GameSessionScene.Copies("PickUpMonitor")[0];

        // The crash acts at once: the spawner and pick-up monitor are deactivated, not destroyed,
        // and all dots are cleared. 2 s later none have come back.
        GameSessionScene.Player.CrashAndBurn();
        Assert.False(spawner.activeSelf);
        Assert.False(pickUps.activeSelf);
        Assert.Empty(CollisionResolver.Instance.allEnemies);
        Run(2f);
        Assert.Empty(CollisionResolver.Instance.allEnemies);

        GameSessionScene.Player.Revive();
        Assert.True(spawner.activeSelf);
        Assert.True(pickUps.activeSelf);
        Run(6f); // after the revive's 2.4 s freeze, the spawner's next round
        Assert.NotEmpty(CollisionResolver.Instance.allEnemies);
    }

    [Fact]
    public void DeathEndsTheSessionClearingTheField()
    {
        GameFlowControl flow = GameSessionScene.Load();
        // With revives off, a crash ends the session.
        flow.allowPlayerRevives = false;
        List<string> heard = GameSessionScene.Listen("GameHasEnded");
        Run(4.5f);
        GameObject boss = new GameObject("boss");
        boss.tag = "boss";

        // Within 0.5 s: game over, one GameHasEnded, the spawners, boss and pause trigger all
        // removed, and no pause left on. 3 s later an award screen copy is live.
        GameSessionScene.Player.CrashAndBurn();
        Run(0.5f);
        Assert.True(GameFlowControl.IsGameOver);
        Assert.Equal(new[] { "GameHasEnded" }, heard);
        Assert.Equal(0, GameSessionScene.Count("WaveSpawner") + GameSessionScene.Count("PickUpMonitor"));
        Assert.False(boss);
        Assert.Null(GameObject.FindGameObjectWithTag("pauseTrigger"));
        Assert.False(PauseManager.instance.isPaused);
        Run(3f);
        Assert.Empty(CollisionResolver.Instance.allEnemies);
        Assert.Equal(1, GameSessionScene.Count("UI_AwardScreen"));
    }
}
