/*
 * Builds the award fixture that the award tests share and checks how award progress is kept.
 * AwardScene.Register makes the award manager prefab with tiers and awards for both game types and
 * registers it as the gdata/AwardManager resource. It also builds the award, level-up,
 * weapon-unlock and game-over screen prefabs. Load adds the game scenes and loads one, while Get,
 * Shown and Find query the running game. AwardProgressTests registers the fixture and collects
 * achievement toasts in its constructor, then drives progress through AwardListener, Messenger
 * events and Play Games calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static ClassicScene;
using static GameTest;

/// <summary>
/// The host's part for jobs 14-15: the "gdata/AwardManager" prefab (awards and tiers of both game
/// types) and the award, level-up, weapon-unlock and game-over screens.
/// </summary>
public static class AwardScene
{
    public static void Register()
    {
        GameObject manager = Engine.Asset("AwardManager");
        // Classic has tiers 1 to 4, with weapons at tiers 2 and 4; Code Red has tiers 1 and 2,
        // with no weapons.
        manager.AddComponent<AwardManager>().tierLevels = new[] {
            Tier(GameType.Classic, 1, UnlockWeaponType.None), Tier(GameType.Classic, 2, UnlockWeaponType.LaserMace),
            Tier(GameType.Classic, 3, UnlockWeaponType.None), Tier(GameType.Classic, 4, UnlockWeaponType.GoldenSpy),
            Tier(GameType.CodeRed, 1, UnlockWeaponType.None), Tier(GameType.CodeRed, 2, UnlockWeaponType.None) };
        // There is one tier status component per game type; the tier test expects upgrading one
        // type to leave the other at 1.
        manager.AddComponent<TierStatusComponent>().gameType = GameType.Classic;
        manager.AddComponent<TierStatusComponent>().gameType = GameType.CodeRed;
        // Classic 1: score points, a quarter million, a four-link combo.
        Award(manager, GameType.Classic, 1, 4, 1000);
        // Classic tier 1 holds award 4 out of 1000, award 16 as a single unlock, and
        // COMBO_FINISHER, whose name comes out as Award 103. With three awards in Classic tier 2
        // and none in tier 3, Classic totals six; Code Red's three plus one total four.
        Award(manager, GameType.Classic, 1, 16, 1, false);
        Award(manager, GameType.Classic, 1, AwardID.COMBO_FINISHER, 1, false);
        // Classic 2: still time (timed, high-water mark), three's company (resettable), sorcery.
        AwardDataComponent still = Award(manager, GameType.Classic, 2, 18, 30, true, true);
        // Award 18 is time-based, so the screen formats its progress with the mm:ss string below.
        // With maxProgress 30, the award screen expects 00:00 of 00:30 before any still time is
        // recorded.
        still.timeBased = true;
        still.progressFormatString = "{0:mm:ss} of {1:mm:ss}";
        // Only award 26 is resettable: ResetAward takes it to 0, while award 18 keeps its value.
        Award(manager, GameType.Classic, 2, 26, 3, true, false, true);
        Award(manager, GameType.Classic, 2, 24, 10);
        // Classic 3 is empty. Code Red 1: score points, two million, combo master; 2: skewar.
        Award(manager, GameType.CodeRed, 1, 17, 1000);
        Award(manager, GameType.CodeRed, 1, 31, 1, false);
        Award(manager, GameType.CodeRed, 1, AwardID.COMBO_MASTER, 50);
        Award(manager, GameType.CodeRed, 2, 48, 1, false);
        // Registering the prefab as a resource means later loads of gdata/AwardManager get this
        // prefab.
        Engine.AddResource("gdata/AwardManager", manager);

        GameObject award = ScreenPrefab("UI_AwardScreen");
        AwardScreenLogic logic = award.AddComponent<AwardScreenLogic>();
        logic.tierLabel = Label(award, "tier");
        logic.tierNameLabel = Label(award, "tierName");
        logic.nextWeaponLabel = Label(award, "nextWeapon");
        logic.totalProgressLabel = Label(award, "total");
        logic.nextWeaponContainer = Child(award, "nextWeaponContainer");
        AwardPanelSpawner spawner = award.AddComponent<AwardPanelSpawner>();
        spawner.topPoint = Child(award, "top");
        spawner.midPoint = Child(award, "mid");
        spawner.bottomPoint = Child(award, "bottom");
        // There are three plain panels, for new, old and locked awards, and one progress panel;
        // the tests tell them apart by their clone names and the view they carry.
        spawner.awardPrefab = Panel("AwardNew", false);
        spawner.awardOldPrefab = Panel("AwardOld", false);
        spawner.awardLockedPrefab = Panel("AwardLocked", false);
        spawner.awardProgressPrefab = Panel("AwardProgress", true);
        spawner.completedPrefab = Engine.Asset("AwardsCompleted");
        // Each game type has its own completed view under the same prefab; for a Classic screen,
        // the tests expect the classic view active and the red one inactive.
        Child(spawner.completedPrefab, "classic").AddComponent<AwardsCompletedView>().gameType = GameType.Classic;
        Child(spawner.completedPrefab, "red").AddComponent<AwardsCompletedView>().gameType = GameType.CodeRed;
        Child(award, "next").AddComponent<AwardNextButton>();
        Child(award, "classicBadge").AddComponent<AwardMetadataGametypeToggler>().gameType = GameType.Classic;
        Child(award, "redBadge").AddComponent<AwardMetadataGametypeToggler>().gameType = GameType.CodeRed;

        GameObject levelUp = ScreenPrefab("UI_LevelUp");
        LevelUpScreenLogic lvl = levelUp.AddComponent<LevelUpScreenLogic>();
        lvl.classicPrefab = Slots(GameType.Classic, 12);
        lvl.codeRedPrefab = Slots(GameType.CodeRed, 6);
        // AddComponent returns the new AwardMetaData, whose gameObject is the continue child, so
        // both components sit on that child.
        Child(levelUp, "continue").AddComponent<AwardMetaData>().gameObject.AddComponent<ContinueFromLevelUpButton>();

        GameObject unlock = ScreenPrefab("UI_UnlockWeaponScreen");
        UnlockAwardScreenLogic unlockLogic = unlock.AddComponent<UnlockAwardScreenLogic>();
        unlockLogic.whiteOut = Child(unlock, "whiteOut").AddComponent<UISprite>();
        unlockLogic.continueButton = Child(unlock, "tap");
        unlockLogic.continueButton.AddComponent<TapToContinueUnlockButton>();
        // The tap-to-continue button starts hidden.
        unlockLogic.continueButton.SetActive(false);
        unlockLogic.letterboxPrefab = Engine.Asset("Letterbox");
        unlockLogic.letterboxPrefab.AddComponent<Animation>();
        // The single switcher entry maps Mace to the LaserMace prefab, and the tier 2 unlock is
        // expected to show LaserMace(Clone).
        unlockLogic.switcher = new[] { new UnlockAwardScreenLogic.UnlockableWeaponEntry { weapon = WeaponCounterType.Mace, unlockPrefab = Engine.Asset("LaserMace") } };

        GameObject over = ScreenPrefab("UI_GameOver");
        GameOverAwardsButton awardsButton = Child(over, "awards").AddComponent<GameOverAwardsButton>();
        awardsButton.statusText = Label(over, "awardCount");
        awardsButton.classicObject = Child(over, "classicIcon");
        awardsButton.redObject = Child(over, "redIcon");
    }

    static AwardManager.TierData Tier(GameType gt, int level, UnlockWeaponType unlocks)
    {
        // The name reads like Classic level 1, which is the text the award screen's tier-name
        // label is expected to show.
        return new AwardManager.TierData { gameType = gt, level = level, unlocks = unlocks, name = gt + " level " + level };
    }

    static AwardDataComponent Award(GameObject manager, GameType gt, int tier, int id, int max, bool progress = true, bool highWater = false, bool resettable = false)
    {
        // Each award gets its own child, named like Classic_4. The data component is read back
        // after AwardListener is added, so it must already be on the child by then.
        AwardDataComponent data = Child(manager, gt + "_" + id).AddComponent<AwardListener>().GetComponent<AwardDataComponent>();
        data.id = id;
        data.awardName = "Award " + id;
        data.lockedDescription = "Earn " + id;
        data.unlockedDescription = "Earned " + id;
        // In this format, {0} is the progress, {1} the maximum and {2} what remains, so 370 of
        // award 4's 1000 reads 370 of 1000, 630 to go.
        data.progressFormatString = "{0} of {1}, {2} to go";
        data.gameType = gt;
        data.tier = tier;
        // This is the Play Games achievement id: award 4 maps to gp_4, which the sign-in and
        // commit tests address.
        data.androidID = "gp_" + id;
        data.maxProgress = max;
        data.progressBased = progress;
        data.progressIsHighWaterMark = highWater;
        data.progressResettable = resettable;
        return data;
    }

    // An award panel: a view and a pendant tinted by the unlock and switched by game type.
    static GameObject Panel(string name, bool progress)
    {
        GameObject panel = Engine.Asset(name);
        GameObject view = Child(panel, "view");
        // Progress panels get a progress view with a title, stat text, a percentage, a filled bar
        // and its background; the other panels get a view with only a title and a description.
        if (progress)
        {
            AwardProgressView p = view.AddComponent<AwardProgressView>();
            p.progressTitleLabel = Label(view, "title");
            p.progressStatTextLabel = Label(view, "stat");
            p.percentageLabel = Label(view, "percent");
            p.progressBar = Child(view, "bar").AddComponent<UIFilledSprite>();
            p.fillProgressBG = Child(view, "barBG");
        }
        else
        {
            AwardView v = view.AddComponent<AwardView>();
            v.titleLabel = Label(view, "title");
            v.descriptionLabel = Label(view, "description");
        }
        GameObject pendant = Child(panel, "pendant");
        pendant.AddComponent<AwardUnlockToggler>();
        // Each entry names the mount shown for one game type: classicMount for Classic and
        // redMount for Code Red.
        pendant.AddComponent<PendantMountSwitcher>().switcher = new[] {
            new PendantMountSwitcher.PendantMountEntry { gameType = GameType.Classic, relevantObjects = new List<GameObject> { Child(pendant, "classicMount") } },
            new PendantMountSwitcher.PendantMountEntry { gameType = GameType.CodeRed, relevantObjects = new List<GameObject> { Child(pendant, "redMount") } } };
        return panel;
    }

    static GameObject Slots(GameType gt, int count)
    {
        GameObject slots = Engine.Asset("LevelUp" + gt);
        // The root is named like LevelUpClassic and carries the 0.5 s levelUp_Outro clip. Each
        // slot carries a 1 s fill clip, which the level-up test finds playing on slot 1 after
        // reaching tier 2.
        slots.AddComponent<Animation>().clip = new AnimationClip { name = "levelUp_Outro", length = 0.5f };
        LevelUpSlotFiller filler = slots.AddComponent<LevelUpSlotFiller>();
        filler.gameType = gt;
        filler.filledSlots = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            filler.filledSlots[i] = Child(slots, "slot" + i);
            filler.filledSlots[i].AddComponent<Animation>().clip = new AnimationClip { name = "fill", length = 1f };
        }
        return slots;
    }

    /// <summary>The loaded manager's award of that id.</summary>
    public static AwardDataComponent Get(int id)
    {
        // Searches the running manager's children; Array.Find returns null when no award has the
        // id.
        return System.Array.Find(AwardManager.instance.GetComponentsInChildren<AwardDataComponent>(), a => a.id == id);
    }

    /// <summary>The game scene of that name, loaded with the award manager and screens.</summary>
    public static void Load(string scene)
    {
        // Registers both fixtures, loads the scene and runs 0.1 s so the scene's start-up code has
        // run before the test acts.
        ClassicScene.Register();
        Register();
        Application.LoadLevel(scene);
        Run(0.1f);
    }

    public static bool Shown(string name)
    {
        // Returns true when MenuScenes.Find returns something for that name.
        return MenuScenes.Find(name) != null;
    }

    /// <summary>The first active scene object carrying a T.</summary>
    public static T Find<T>() where T : Component
    {
        // Only objects tagged Untagged are searched, and FindGameObjectsWithTag returns active
        // objects only. A component on a tagged or inactive object is therefore not found, and the
        // first match in the array wins.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
        {
            T c = go.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }
}

public class AwardProgressTests : GameTest
{
    /// <summary>
    /// Holds every achievement toast name posted during a test, in order. xUnit builds a new
    /// instance for each test, so the list starts empty.
    /// </summary>
    readonly List<string> toasts = new List<string>();

    public AwardProgressTests()
    {
        AwardScene.Register();
        Messenger<string>.AddListener("ShowAchievementToast", toasts.Add);
    }

    [Fact]
    public void ClassicSessionProgressUnlocksAndCommitsItsTierAwards()
    {
        AwardScene.Load("Classic");
        // Five scores of 100 give award 4 a progress of 500, and four combo links unlock
        // COMBO_FINISHER. Award 17 and COMBO_MASTER belong to Code Red, so a Classic session
        // leaves them at 0.
        for (int i = 0; i < 5; i++) Messenger<int>.Invoke("scoredata_addToScore", 100);
        for (int i = 0; i < 4; i++) ComboMonitor.Instance.AddLink(new ComboChainLink("link"));

        Assert.Equal(500, AwardScene.Get(4).progress);
        Assert.Equal(0, AwardScene.Get(17).progress);
        Assert.Equal(0, AwardScene.Get(AwardID.COMBO_MASTER).progress);
        Assert.True(AwardScene.Get(AwardID.COMBO_FINISHER).unlocked);
        Assert.Equal(new[] { "Award 103" }, toasts);
        Assert.Contains(FlurryAndroid.loggedEvents, e => e.eventName == "achievement_unlocked" && e.parameters["awardName"] == "Award 103");

        // Game over shows the award screen, which commits the tier's awards.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().EndGame();
        // The 2.5 s run lets the award screen appear and commit. State 0 is the value the reset
        // test also treats as unlocked.
        Run(2.5f);
        Assert.Contains(PlayGameServices.getAllAchievementMetadata(), a => a.achievementId == "gp_103" && a.state == 0);
        // Half of award 4 is half of its steps online.
        Assert.Contains(PlayGameServices.getAllAchievementMetadata(), a => a.achievementId == "gp_4" && a.completedSteps == 50);

        // The progress and the unlock are expected to survive a full engine reset and a freshly
        // registered manager.
        Engine.Reset();
        AwardScene.Register();
        Assert.Equal(500, AwardScene.Get(4).progress);
        Assert.True(AwardScene.Get(AwardID.COMBO_FINISHER).unlocked);
    }

    [Theory]
    [InlineData("Classic", 1, 4, 5)]
    [InlineData("CodeRed", 1, 4, 0)]
    [InlineData("Classic", 2, 4, 0)]
    public void SessionReachesOnlyItsGameTypeAndCurrentTier(string scene, int classicTier, int id, int expected)
    {
        // Status_Classic sets the stored Classic tier. Only the first case, a Classic session at
        // tier 1, reaches award 4; a Code Red session or Classic tier 2 leaves this tier-1 Classic
        // award at 0.
        PlayerPrefs.SetInt("Status_Classic", classicTier);
        AwardScene.Load(scene);
        AwardListener.UpdateAwardProgressWithDelta(id, 5);
        Assert.Equal(expected, AwardScene.Get(id).progress);
    }

    [Fact]
    public void ProgressClampsUnlocksOnceKeepsItsHighWaterMarkAndResetsOnlyWhereWritten()
    {
        Assert.NotNull(AwardManager.instance);
        // Progress clamps to the range 0 to max: -20 leaves 0, +1500 gives 1000, and after the
        // unlock a -5 delta still leaves 1000. Reaching the maximum and then calling UnlockAward
        // together raise a single toast and one Flurry unlock event.
        AwardListener.UpdateAwardProgressWithDelta(4, -20);
        Assert.Equal(0, AwardScene.Get(4).progress);
        AwardListener.UpdateAwardProgressWithDelta(4, 1500);
        AwardListener.UnlockAward(4);
        AwardListener.UpdateAwardProgressWithDelta(4, -5);
        Assert.Equal(1000, AwardScene.Get(4).progress);
        Assert.Equal(new[] { "Award 4" }, toasts);
        Assert.Single(FlurryAndroid.loggedEvents, e => e.eventName == "achievement_unlocked");

        // Award 18 keeps a high-water mark, so setting 20 and then 10 keeps 20. It is not
        // resettable, so it also keeps 20 through ResetAward, while resettable award 26 drops from
        // 2 to 0.
        AwardListener.UpdateAwardProgressAbsoluteValue(18, 20);
        AwardListener.UpdateAwardProgressAbsoluteValue(18, 10);
        AwardListener.ResetAward(18);
        Assert.Equal(20, AwardScene.Get(18).progress);
        AwardListener.UpdateAwardProgressAbsoluteValue(26, 2);
        AwardListener.ResetAward(26);
        Assert.Equal(0, AwardScene.Get(26).progress);
    }

    [Fact]
    public void SignInMergesOnlineProgressAndUnlocksButKeepsLocalUnlocks()
    {
        Assert.NotNull(AwardManager.instance);
        // Award 31 is unlocked locally before sign-in, so the online increment of 0 steps must not
        // lock it again.
        AwardListener.UnlockAward(31);
        PlayGameServices.authenticate();
        PlayGameServices.unlockAchievement("gp_16");
        PlayGameServices.incrementAchievement("gp_4", 100);
        PlayGameServices.incrementAchievement("gp_17", 50);
        PlayGameServices.incrementAchievement("gp_31", 0);
        // Creating the social manager triggers the merge. Online steps scale to local progress at
        // 100 steps for a full award: 100 steps unlock award 4 at 1000, and 50 steps give award 17
        // a progress of 500. The online unlock of gp_16 unlocks award 16.
        new GameObject("socialGamingManager").AddComponent<SocialGamingManager>();
        Run(0.1f);

        Assert.True(AwardScene.Get(4).unlocked);
        Assert.Equal(1000, AwardScene.Get(4).progress);
        Assert.True(AwardScene.Get(16).unlocked);
        Assert.Equal(500, AwardScene.Get(17).progress);
        Assert.True(AwardScene.Get(31).unlocked);
    }

    [Fact]
    public void AwardDataResetterClearsAwardsTiersAndKeysButUnlocksNothingOnline()
    {
        PlayGameServices.authenticate();
        PlayerPrefs.SetInt("Status_Classic", 2);
        PlayerPrefs.SetInt("ThreesCompanyKey", 2);
        PlayerPrefs.SetInt("classic_boss_index", 3);
        UILabel label = new GameObject("count").AddComponent<TotalAwardsCountLabel>().GetComponent<UILabel>();
        Run(0.1f);
        AwardListener.UnlockAward(16);
        AwardListener.UpdateAwardProgressWithDelta(24, 4);

        // Adding the resetter and running 0.1 s is expected to clear the unlock, the progress and
        // its stored key, return the Classic tier to 1, and clear the two counters.
        new GameObject("resetter").AddComponent<AwardDataResetter>();
        Run(0.1f);
        // The count label reads 0/6: none of Classic's six awards.
        Assert.Equal("0/6", label.text);
        Assert.False(AwardScene.Get(16).unlocked);
        Assert.Equal(0, AwardScene.Get(24).progress);
        Assert.Equal(0, PlayerPrefs.GetInt("Award_Unlocked_16"));
        Assert.Equal(1, AwardManager.instance.GetCurrentTier(GameType.Classic));
        Assert.Equal(1, PlayerPrefs.GetInt("Status_Classic"));
        // GetInt returns 0 for a missing key, so this sum holds whether the keys were zeroed or
        // deleted.
        Assert.Equal(0, PlayerPrefs.GetInt("ThreesCompanyKey") + PlayerPrefs.GetInt("classic_boss_index"));
        // Play Games was authenticated, but nothing is expected to reach it: no achievement is
        // unlocked or has steps.
        Assert.DoesNotContain(PlayGameServices.getAllAchievementMetadata(), a => a.state == 0 || a.completedSteps > 0);
    }

    [Fact]
    public void LiveAndLetLiveReportsUnbrokenStillTime()
    {
        Assert.NotNull(AwardManager.instance);
        // After 10.05 s of still time, the award reads 9. A score resets the clock, so 5 s more
        // gives less than 9 and the mark stays. The 26 s after that make 31 s unbroken, past the
        // maximum of 30, and unlock the award.
        new GameObject("trigger").AddComponent<LiveAndLetLiveTrigger>();
        Run(10.05f);
        Assert.Equal(9, AwardScene.Get(18).progress);
        // A kill restarts the clock; the high-water mark keeps 9.
        Messenger<int>.Invoke("scoredata_addToScore", 1);
        Run(5f);
        Assert.Equal(9, AwardScene.Get(18).progress);
        Run(26f);
        Assert.True(AwardScene.Get(18).unlocked);
    }

    [Theory]
    [InlineData(2, 500000, 3)]
    [InlineData(2, 499999, 0)]
    public void ThreesCompanyCountsGoodGamesInARow(int kept, int finalScore, int expected)
    {
        Assert.NotNull(AwardManager.instance);
        // kept is the run of good games carried in ThreesCompanyKey and mirrored into award 26. A
        // final score of 500000 extends the run from 2 to 3 and unlocks the award; 499999 breaks
        // the run, taking both the award and the key to 0.
        PlayerPrefs.SetInt("ThreesCompanyKey", kept);
        AwardListener.UpdateAwardProgressAbsoluteValue(26, kept);
        new GameObject("trigger").AddComponent<ThreesCompanyTrigger>();
        Run(0.1f);
        Messenger<int>.Invoke("scoredata_finalscore", finalScore);
        Assert.Equal(expected, AwardScene.Get(26).progress);
        Assert.Equal(expected, PlayerPrefs.GetInt("ThreesCompanyKey"));
        Assert.Equal(expected == 3, AwardScene.Get(26).unlocked);
    }

    [Theory]
    [InlineData(0.5f, true)]
    [InlineData(1.5f, false)]
    public void SkewarNeedsThreeSkewersWithinTheGap(float gap, bool unlocked)
    {
        // Three skewer combos with 0.5 s between them unlock award 48, while a 1.5 s gap does not.
        Assert.NotNull(AwardManager.instance);
        new GameObject("trigger").AddComponent<SkewarTrigger>();
        Run(0.1f);
        for (int i = 0; i < 3; i++)
        {
            Messenger.Invoke("SkewerComboTriggered");
            Run(gap);
        }
        Assert.Equal(unlocked, AwardScene.Get(48).unlocked);
    }
}
