/*
 * Drives the Classic scene through scoring cases and checks the score, the combo multiplier, the
 * leaderboard target and their on-screen labels. ScoreScene.Load seeds three leaderboard entries
 * and loads the level with the PickUpManager off and waves optional. It then attaches a score HUD,
 * a pop-out creator and a combo view built from bare labels, and returns the scene's ScoreData.
 * Each test advances time with Run or Engine.Step and reads results back through ScoreData,
 * ComboMonitor.Instance, the HUD labels and PopOuts. Several tests pin timing windows, such as how
 * long a combo lasts after its last link.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The Classic scene with its score HUD, pop-outs and combo label, and a leaderboard the local
/// player (score 1, if played before) shares with Bea (3) and Cy (10).
/// </summary>
static class ScoreScene
{
    /// <summary>
    /// Set again by every Load call, so they always point at the objects of the most recently
    /// loaded scene.
    /// </summary>
    public static BasicScoreHUD Hud;
    public static ComboViewMonitor ComboView;
    public static GameObject PopOut;

    /// <summary>
    /// Leaderboard entries are added before the level loads. With playedBefore false the local
    /// player has no entry, so only Bea's 3 and Cy's 10 exist. With waves false, the DotSpawner on
    /// the wave spawner prefab is disabled.
    /// </summary>
    public static ScoreData Load(bool waves = true, bool playedBefore = true)
    {
        PlayGameServices.authenticate();
        if (playedBefore) PlayGameServices.AddScoreForPlayer(SocialGamingManager.LEADERBOARD_CLASSIC, PlayGameServices.localPlayerId, "Player", 1);
        PlayGameServices.AddScoreForPlayer(SocialGamingManager.LEADERBOARD_CLASSIC, "bea", "Bea", 3);
        PlayGameServices.AddScoreForPlayer(SocialGamingManager.LEADERBOARD_CLASSIC, "cy", "Cy", 10);
        ClassicScene.Register();
        ClassicScene.WaveSpawnerPrefab.GetComponent<DotSpawner>().enabled = waves;
        // The PickUpManager is switched off on its prefab on every load, whatever the arguments.
        ClassicScene.PickUpMonitorPrefab.GetComponent<PickUpManager>().enabled = false;
        Application.LoadLevel("Classic");

        // The HUD is assembled after LoadLevel from fresh objects, and each of its labels comes
        // from Label, so each has its own UIFont.
        Hud = new GameObject("HUD").AddComponent<BasicScoreHUD>();
        Hud.highscoreLabel = Label();
        Hud.multiplierLabel = Label();
        Hud.scoreLabel = Label();
        Hud.ptsLabel = Label();
        Hud.topScoreNameLabel = Label();
        Hud.crownImage = new GameObject("crown");
        // The pop-out prefab gets a tk2dTextMesh because PopOuts reads the text of its clones from
        // that component.
        PopOut = Engine.Asset("popOut");
        PopOut.AddComponent<tk2dTextMesh>();
        new GameObject("popOuts").AddComponent<MultiplierPopOutCreator>().popOutPrefab = PopOut;
        ComboView = new GameObject("comboView").AddComponent<ComboViewMonitor>();
        ComboView.comboLabel = Label();
        // ScoreData is found by the scoreKeeper tag. If the loaded level has no object with that
        // tag, the lookup returns null and GetComponent throws.
        return GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
    }

    /// <summary>
    /// Builds one standalone label with its UIFont on the same GameObject, so no two HUD fields
    /// share a label.
    /// </summary>
    static UILabel Label()
    {
        GameObject go = new GameObject("label");
        UILabel label = go.AddComponent<UILabel>();
        label.font = go.AddComponent<UIFont>();
        return label;
    }

    /// <summary>The texts of the pop-outs shown so far, with where each appeared.</summary>
    public static List<string> PopOuts()
    {
        // Only Untagged objects are searched, and clones are recognised by Unity's "(Clone)"
        // suffix. The x position is rounded to a whole number, so text "x2" at x 6.0 gives "x2
        // @6".
        List<string> texts = new List<string>();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
        {
            if (go.name == "popOut(Clone)") texts.Add(go.GetComponent<tk2dTextMesh>().text + " @" + go.transform.position.x.ToString("0"));
        }
        return texts;
    }
}

public class ScoreTests : GameTest
{
    [Fact]
    public void KillsAndGemsFeedTheScoreTheHudAndTheScoreToBeat()
    {
        ScoreData score = ScoreScene.Load();
        // The nuke explosion prefab itself is changed, so every explosion instantiated later
        // carries the radius of 20 and a KillCountComboMonitor that names two kills "Double Tap".
        GameObject nuke = ClassicScene.NukePickUpPrefab.GetComponent<NukePickUp>().nukeExplosionPrefab;
        nuke.GetComponent<SphereCollider>().radius = 20f;
        KillCountComboMonitor tricks = nuke.AddComponent<KillCountComboMonitor>();
        tricks.killCounter = nuke.GetComponent<KillCounter>();
        tricks.thresholds = new[] { 2 };
        tricks.messages = new[] { "Double Tap" };
        // Waves run for 4.2 seconds before the first blast. Meanwhile the target shows Bea's 3,
        // the next score above the player's 1.
        Run(4.2f);
        Assert.Equal("3", ScoreScene.Hud.highscoreLabel.text);

        Object.Instantiate(nuke, new Vector3(6f, 0f, 0f), Quaternion.identity);
        Run(0.1f);
        Assert.Equal(2, score.score);
        Assert.Equal("2", ScoreScene.Hud.scoreLabel.text);
        Assert.Equal(2, ComboMonitor.Instance.MultiplierValue);
        Assert.Equal(" Combo Bonus!   x2", ScoreScene.ComboView.comboLabel.text);
        // Half a second after the blast at x 6, the combo has risen to 3 and an "x2" pop-out shows
        // at that blast's x.
        Run(0.5f);
        Assert.Equal(3, score.currentCombo);
        Assert.Contains("x2 @6", ScoreScene.PopOuts());

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // A gem worth 5 is dropped on the player. After 1.2 s the gem is expected to be
        // deactivated, the combo to reach 5 and a pop-out starting "Double Tap x2" to exist.
        Pointonium gem = Pointonium.CreatePointonium(false, player.transform.position, 5f, Vector3.zero, Vector3.zero).GetComponent<Pointonium>();
        Run(1.2f);
        Assert.False(gem.gameObject.activeSelf);
        Assert.Equal(5, score.currentCombo);
        Assert.Equal(" = 5", ScoreScene.Hud.multiplierLabel.text);
        Assert.Contains(ScoreScene.PopOuts(), p => p.StartsWith("Double Tap x2 @"));

        Run(1.5f);
        // The second blast at the origin takes the score from 2 to 12, past Cy's 10. The target
        // therefore becomes the player's own score, shown under "Player".
        Object.Instantiate(nuke, Vector3.zero, Quaternion.identity);
        Run(0.1f);
        Assert.Equal(12, score.score);
        Assert.Equal("12", ScoreScene.Hud.scoreLabel.text);
        Assert.Equal("12", ScoreScene.Hud.highscoreLabel.text);
        Assert.Equal("Player", ScoreScene.Hud.topScoreNameLabel.text);
    }

    /// <summary>
    /// Rows traced: played before with 5 points, the next score above is Cy's 10. With 11 points
    /// the player leads, so the target is the player's own 11 under "Player". Never played, 5
    /// points give a target of 5 and an empty name. The target is also expected in PlayerPrefs
    /// under "highscore" plus the Classic leaderboard.
    /// </summary>
    [Theory]
    [InlineData(true, 5, 10, "Cy")]
    [InlineData(true, 11, 11, "Player")]
    [InlineData(false, 5, 5, "")]
    public void TheShownTargetIsTheNextLeaderboardScoreAboveThePlayer(bool playedBefore, int points, int target, string name)
    {
        ScoreData score = ScoreScene.Load(false, playedBefore);
        Run(0.1f);
        // Before any points, the target is Bea's 3 when the player has an entry, and 0 with no
        // name when not.
        Assert.Equal(playedBefore ? "3" : "0", ScoreScene.Hud.highscoreLabel.text);
        Assert.Equal(playedBefore ? "Bea" : "", ScoreScene.Hud.topScoreNameLabel.text);
        score.AddToScore(points);
        Assert.Equal(target, score.highscore);
        Assert.Equal(target.ToString(), ScoreScene.Hud.highscoreLabel.text);
        Assert.Equal(name, ScoreScene.Hud.topScoreNameLabel.text);
        Assert.Equal(target, PlayerPrefs.GetInt("highscore" + GameLeaderboard.Classic));
    }

    [Fact]
    public void ScoreIsBaseTimesTheMultiplierButBonusesAreNot()
    {
        ScoreData score = ScoreScene.Load(false);
        Run(0.1f);
        // Adding 3 to the combo gives a multiplier of 4, shown as " = 4". The base dot value is
        // multiplied by it, while the bonus of 10 is added unmultiplied, which together give the
        // expected 14.
        score.AddToCombo(3);
        score.AddToScore(ScoreData.DOT_BASE_VALUE);
        score.AddBonusToScore(10);
        Assert.Equal(14, score.score);
        Assert.Equal(" = 4", ScoreScene.Hud.multiplierLabel.text);
        Assert.Equal("14", ScoreScene.Hud.scoreLabel.text);
    }

    [Fact]
    public void AComboLastsItsTimeFromTheLastLinkThenEnds()
    {
        ScoreScene.Load(false);
        Run(0.1f);
        bool ended = false;
        Messenger.AddListener("comboEnded", () => ended = true);
        ComboMonitor combo = ComboMonitor.Instance;
        combo.AddLink(new ComboChainLink("A"));
        Run(6f);
        combo.AddLink(new ComboChainLink("B"));
        // Link B comes 6 s after A, and 6 s after B the combo is still alive at x3 (one plus two
        // links), so its clock restarted at B. It has ended 10.5 s after B, which puts the
        // lifetime between 6 and 10.5 s from the last link.
        Run(6f);
        Assert.False(ended);
        Assert.Equal(3, combo.MultiplierValue);
        Run(4.5f);
        Assert.True(ended);
        Assert.False(combo.IsInCombo);
        // After the end the multiplier drops back to 1, while BestMultiplierValue keeps the peak
        // of 3 and the combo label loses its multiplier suffix.
        Assert.Equal(1, combo.MultiplierValue);
        Assert.Equal(3, combo.BestMultiplierValue);
        Assert.Equal(" Combo Bonus!", ScoreScene.ComboView.comboLabel.text);
    }

    [Fact]
    public void DuringABossTheComboNeitherGrowsNorRunsOut()
    {
        ScoreScene.Load(false);
        Run(0.1f);
        ComboMonitor combo = ComboMonitor.Instance;
        combo.AddLink(new ComboChainLink("A"));
        // With the static boss count set to 1 between the links, B is expected to leave the
        // multiplier at 2, and 12 seconds then pass without the combo ending.
        BossSpawnHandler.BOSS_COUNT = 1;
        combo.AddLink(new ComboChainLink("B"));
        Run(12f);
        Assert.Equal(2, combo.MultiplierValue);
        BossSpawnHandler.BOSS_COUNT = 0;
        // Once the count is back to 0, the combo is expected to end within 10.1 s and fall to x1.
        Run(10.1f);
        Assert.Equal(1, combo.MultiplierValue);
    }

    [Fact]
    public void TheMultiplierStopsAtX100()
    {
        ScoreScene.Load(false);
        Run(0.1f);
        // Uncapped, 120 links would give x121; both the current and the best multiplier are
        // expected to stop at 100.
        for (int i = 0; i < 120; i++) ComboMonitor.Instance.AddLink(new ComboChainLink("L" + i));
        Assert.Equal(100, ComboMonitor.Instance.MultiplierValue);
        Assert.Equal(100, ComboMonitor.Instance.BestMultiplierValue);
    }

    [Theory]
    [InlineData(WeaponCounterType.Nuke, 3, "x3 @5")]
    [InlineData(WeaponCounterType.Mace, 3, "x3 @0")]
    [InlineData(WeaponCounterType.Mace, 0, null)]
    public void AFinishedWeaponAddsItsKillsToTheMultiplier(WeaponCounterType type, int kills, string popOut)
    {
        ScoreData score = ScoreScene.Load(false);
        Run(0.1f);
        GameObject.FindGameObjectWithTag("Player").transform.position = Vector3.zero;
        // The weapon object sits at x 5, carries a KillCounter with preset kills and is destroyed
        // after 0.1 s, which is the weapon finishing here.
        GameObject weapon = new GameObject("weapon");
        weapon.transform.position = new Vector3(5f, 0f, 0f);
        KillCounter counter = weapon.AddComponent<KillCounter>();
        counter.counterType = type;
        counter.DotKills = kills;
        weapon.AddComponent<DestroyObjectAfterElapsedTime>().timeToLive = 0.1f;
        Run(0.2f);
        // The combo grows by the kill count. The nuke's pop-out appears at its own x of 5, the
        // mace's at the player's x of 0, and zero kills give no pop-out.
        Assert.Equal(1 + kills, score.currentCombo);
        Assert.Equal(popOut == null ? new string[0] : new[] { popOut }, ScoreScene.PopOuts());
    }

    [Fact]
    public void TheComboHighlightsComeOnWithALinkAndGoWhenItEnds()
    {
        ScoreScene.Load(false);
        Run(0.1f);
        GameObject background = new GameObject("background");
        // The background stays inactive until glow, label and toggles are assigned. Unity defers
        // Awake and OnEnable for components added to an inactive object, so they run with these
        // fields already set.
        background.SetActive(false);
        background.AddComponent<Animation>();
        ComboBackgroundHighlight highlight = background.AddComponent<ComboBackgroundHighlight>();
        highlight.glow = new GameObject("glow");
        highlight.label = new GameObject("multiplier").AddComponent<tk2dTextMesh>();
        highlight.comboToggles = new List<GameObject> { new GameObject("backdrop") };
        background.SetActive(true);
        ComboPlayerHighlight ring = new GameObject("ring").AddComponent<ComboPlayerHighlight>();
        ring.shockwavePrefab = Engine.Asset("shockwave");
        ring.toggeableObjects = new List<GameObject> { new GameObject("ringGlow") };
        Engine.Step(1f / 30f);

        // The first link turns on both toggle lists and sets the label to "x2" at a 0.4 scale at
        // once, without any step.
        ComboMonitor.Instance.AddLink(new ComboChainLink("A"));
        Assert.True(highlight.comboToggles[0].activeSelf && ring.toggeableObjects[0].activeSelf);
        Assert.Equal("x2", highlight.label.text);
        Assert.Equal(0.4f, highlight.label.transform.localScale.x);
        ComboMonitor.Instance.EndCombo();
        Run(1.1f);
        Assert.False(highlight.comboToggles[0].activeSelf || ring.toggeableObjects[0].activeSelf);
        // The combo ended during the label's bounce-in: it shrinks and does not pulse.
        Assert.Equal(0.01f, ScoreScene.ComboView.transform.localScale.x, 3);

        // A combo that starts while the last one's ring still shrinks keeps its ring.
        ComboMonitor.Instance.AddLink(new ComboChainLink("B"));
        ComboMonitor.Instance.EndCombo();
        Run(0.5f);
        // C starts 0.5 s after B ended. 1.1 s later the ring is expected at full scale with its
        // glow on.
        ComboMonitor.Instance.AddLink(new ComboChainLink("C"));
        Run(1.1f);
        Assert.True(ring.toggeableObjects[0].activeSelf);
        Assert.Equal(Vector3.one, ring.transform.localScale);
    }

    [Fact]
    public void AWallRideChainAddsTheLengthsOfItsOverlappingRides()
    {
        ScoreScene.Load(false);
        Run(0.1f);
        WallRiderComboMonitor rider = new GameObject("rider").AddComponent<WallRiderComboMonitor>();
        rider.distanceTiers = new[] { 12f, 100f };
        rider.tierNames = new[] { "Wall Rider", "Wall Master" };
        // A long wall along y = 0, and a short one across it that is entered later and left first.
        foreach (Vector3 size in new[] { new Vector3(16f, 1f, 1f), new Vector3(1f, 1f, 1f) })
        {
            GameObject wall = new GameObject("wall");
            wall.transform.localScale = size;
            wall.AddComponent<BoxCollider>().isTrigger = true;
            wall.AddComponent<WallRiderComboHelper>();
        }
        List<string> links = new List<string>();
        Messenger<ComboChainLink>.AddListener("comboLinkAdded", l => links.Add(l.LinkName));
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        // x steps by 0.25, which is exact in floating point, so the loop visits 53 positions from
        // -7 to exactly 6, one frame each. The long wall spans x -8 to 8 and the short one -0.5 to
        // 0.5. The chain therefore covers 13 units on the long wall plus the short overlap, above
        // the 12 tier and below 100, giving a single "Wall Rider" link.
        for (float x = -7f; x <= 6f; x += 0.25f)
        {
            player.position = new Vector3(x, 0f, 0f);
            Engine.Step(1f / 30f);
        }
        Assert.Equal(new[] { "Wall Rider" }, links);
    }
}
