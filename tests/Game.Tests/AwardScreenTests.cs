/*
 * Walks the award screen flow: the award screen, the level-up screen, the weapon unlock and the
 * game-over screen. Each screen is reached by clicking a button's object and running time for its
 * transitions. Click sends OnClick to the first component of a type that AwardScene.Find reaches,
 * so a test can only click what is active and untagged. The constructor registers the award
 * fixture and checks the manager has loaded before each test sets progress through AwardListener
 * or PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class AwardScreenTests : GameTest
{
    public AwardScreenTests()
    {
        AwardScene.Register();
        Assert.NotNull(AwardManager.instance);
    }

    static void Click<T>() where T : Component
    {
        // If Find returns null, this call throws a NullReferenceException and fails the test.
        AwardScene.Find<T>().SendMessage("OnClick");
    }

    [Fact]
    public void CompletedTierLevelsUpUnlocksTheWeaponAndReturnsToTheNextTier()
    {
        // Completing all three Classic tier-1 awards completes the tier, so the screen reads 3/6
        // and Next leads to the level-up screen instead of game over.
        AwardListener.UpdateAwardProgressWithDelta(4, 1000);
        AwardListener.UnlockAward(16);
        AwardListener.UnlockAward(AwardID.COMBO_FINISHER);

        AwardScreenLogic.ShowAwardsScreen(0.5f, GameType.Classic);
        Run(1f);
        AwardScreenLogic screen = AwardScene.Find<AwardScreenLogic>();
        Assert.Equal("Level 1", screen.tierLabel.text);
        Assert.Equal("Classic level 1", screen.tierNameLabel.text);
        // Level 2 is the first Classic tier that unlocks a weapon.
        Assert.Equal("New Weapon at Level 2", screen.nextWeaponLabel.text);
        Assert.Equal("3/6", screen.totalProgressLabel.text);
        AwardView top = screen.GetComponent<AwardPanelSpawner>().topPoint.GetComponentInChildren<AwardView>();
        Assert.Equal("Award 4", top.titleLabel.text);
        Assert.Equal("Earned 4", top.descriptionLabel.text);
        // Award 4 has just been unlocked, so the top anchor holds a new-award panel.
        Assert.Equal("AwardNew(Clone)", top.transform.parent.name);

        Click<AwardNextButton>();
        Run(2f);
        Assert.Equal(2, AwardManager.instance.GetCurrentTier(GameType.Classic));
        // After the upgrade to tier 2, slot index 1 of the Classic level-up prefab is expected to
        // play its fill clip.
        Assert.True(AwardScene.Find<LevelUpSlotFiller>().filledSlots[1].animation.IsPlaying("fill"));

        Click<ContinueFromLevelUpButton>();
        Run(1f);
        UnlockAwardScreenLogic unlock = AwardScene.Find<UnlockAwardScreenLogic>();
        Assert.Equal(WeaponCounterType.Mace, unlock.unlockType);
        // 3 s later the LaserMace clone from the unlock entry is on show; the continue click then
        // removes it and the letterbox.
        Run(3f);
        Assert.True(AwardScene.Shown("LaserMace(Clone)"));
        unlock.continueButton.SendMessage("OnClick");
        Run(2f);
        Assert.False(AwardScene.Shown("LaserMace(Clone)") || AwardScene.Shown("Letterbox(Clone)"));
        screen = AwardScene.Find<AwardScreenLogic>();
        // Back on the award screen at tier 2, the next weapon is at level 4, and the top panel
        // shows award 18's still time with nothing recorded yet.
        Assert.Equal("Level 2", screen.tierLabel.text);
        Assert.Equal("New Weapon at Level 4", screen.nextWeaponLabel.text);
        AwardProgressView still = screen.GetComponent<AwardPanelSpawner>().topPoint.GetComponentInChildren<AwardProgressView>();
        Assert.Equal("00:00 of 00:30", still.progressStatTextLabel.text);
    }

    [Fact]
    public void IncompleteTierGoesToGameOverWithTheModesAwardCount()
    {
        // Code Red has one of its four awards unlocked, so tier 1 is not complete and Next goes to
        // game over. No Code Red tier unlocks a weapon, so the next-weapon label and container are
        // hidden and only the red badge shows.
        AwardScene.Load("CodeRed");
        AwardListener.UnlockAward(31);
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameFlowControl>().EndGame();
        Run(2.5f);
        AwardScreenLogic screen = AwardScene.Find<AwardScreenLogic>();
        Assert.Equal("CodeRed level 1", screen.tierNameLabel.text);
        Assert.False(screen.nextWeaponLabel.gameObject.activeSelf || screen.nextWeaponContainer.activeSelf);
        Assert.True(AwardScene.Shown("redBadge") && !AwardScene.Shown("classicBadge"));

        Click<AwardNextButton>();
        Run(1.5f);
        GameOverAwardsButton awards = AwardScene.Find<GameOverAwardsButton>();
        Assert.Equal("1 / 4", awards.statusText.text);
        Assert.True(awards.redObject.activeSelf && !awards.classicObject.activeSelf);
        awards.SendMessage("OnClick");
        // The awards button opens the Play Games achievements view.
        Assert.Contains("showAchievements", PlayGameServices.shownViews);
    }

    [Fact]
    public void PanelsShowNewOldProgressAndLockedAwards()
    {
        // Award 4 at 370 of 1000 appears as the top progress panel with 37% and a 0.37 fill,
        // compared to three decimals. Unlocked award 16 appears in the middle as new, and locked
        // COMBO_FINISHER appears at the bottom with its locked text and a black sprite.
        AwardListener.UpdateAwardProgressWithDelta(4, 370);
        AwardListener.UnlockAward(16);
        AwardScreenLogic.ShowAwardsScreen(0f, GameType.Classic);
        Run(5f);
        AwardPanelSpawner spawner = AwardScene.Find<AwardPanelSpawner>();
        AwardProgressView progress = spawner.topPoint.GetComponentInChildren<AwardProgressView>();
        Assert.Equal("370 of 1000, 630 to go", progress.progressStatTextLabel.text);
        Assert.Equal("37%", progress.percentageLabel.text);
        Assert.Equal(0.37f, progress.progressBar.fillAmount, 3);
        Assert.Equal("AwardNew(Clone)", spawner.midPoint.transform.GetChild(0).name);
        AwardView locked = spawner.bottomPoint.GetComponentInChildren<AwardView>();
        Assert.Equal("Earn 103", locked.descriptionLabel.text);
        Assert.Equal(Color.black, spawner.bottomPoint.GetComponentInChildren<UISprite>().color);
        Assert.True(AwardScene.Shown("classicMount") && !AwardScene.Shown("redMount"));

        // Leaving marks the new unlock as seen: the next visit shows it as an old one.
        Click<AwardNextButton>();
        Run(1f);
        AwardScreenLogic.ShowAwardsScreen(0f, GameType.Classic);
        Run(1f);
        Assert.Equal("AwardOld(Clone)", AwardScene.Find<AwardPanelSpawner>().midPoint.transform.GetChild(0).name);
    }

    [Fact]
    public void EmptyTierShowsItsModesCompletedPanelAndIsNoLevelUp()
    {
        // Classic tier 3 holds no awards. The reset and re-register make the manager start at that
        // stored tier before the bootstrapper opens the Classic award screen.
        PlayerPrefs.SetInt("Status_Classic", 3);
        Engine.Reset();
        AwardScene.Register();
        new GameObject("bootstrapper").AddComponent<AwardBootStrapper>().gameTypeToLoad = GameType.Classic;
        Run(1f);
        Assert.Equal("Level 3", AwardScene.Find<AwardScreenLogic>().tierLabel.text);
        AwardsCompletedView[] views = AwardScene.Find<AwardPanelSpawner>().topPoint.GetComponentsInChildren<AwardsCompletedView>(true);
        // Passing true includes the inactive view. The classic view comes first because it is the
        // first child made in the fixture.
        Assert.True(views[0].gameObject.activeSelf && !views[1].gameObject.activeSelf);

        Click<AwardNextButton>();
        Run(1f);
        // An empty tier is not a level-up, so Next leads straight to game over.
        Assert.NotNull(AwardScene.Find<GameOverAwardsButton>());
    }

    [Fact]
    public void LevelUpWithoutAWeaponReturnsToTheAwardScreen()
    {
        // All of Code Red tier 1 is complete. Code Red tiers unlock no weapon, so continuing from
        // the level-up skips the unlock screen and returns to the award screen at level 2.
        AwardListener.UpdateAwardProgressWithDelta(17, 1000);
        AwardListener.UnlockAward(31);
        AwardListener.UpdateAwardProgressWithDelta(AwardID.COMBO_MASTER, 50);
        AwardScreenLogic.ShowAwardsScreen(0f, GameType.CodeRed);
        Run(0.5f);
        Click<AwardNextButton>();
        Run(2f);
        Click<ContinueFromLevelUpButton>();
        Run(1f);
        Assert.Null(AwardScene.Find<UnlockAwardScreenLogic>());
        Assert.Equal("Level 2", AwardScene.Find<AwardScreenLogic>().tierLabel.text);
        // The level-up is expected to leave the LevelUpVolume parameter of music/all_themes at 0.
        Assert.Equal(0f, Fabric.EventManager.Instance.parameters[("music/all_themes", "LevelUpVolume")]);
    }

    [Fact]
    public void HiddenAndShownAgainTheTiersViewsAndPendantsStillHearTheirMessages()
    {
        AwardScreenLogic.ShowAwardsScreen(0f, GameType.Classic);
        Run(1f);
        GameObject panel = AwardScene.Find<AwardPanelSpawner>().bottomPoint.transform.GetChild(0).gameObject;
        GameObject redMount = panel.GetComponentInChildren<PendantMountSwitcher>().switcher[1].relevantObjects[0];
        TierStatusComponent tier = AwardManager.instance.GetComponent<TierStatusComponent>();
        // Each listener is disabled and re-enabled before the messages are sent; the asserts check
        // that the view, the pendant switcher and the tier status still respond afterwards.
        foreach (Behaviour b in new Behaviour[] { tier, panel.GetComponentInChildren<AwardView>(), panel.GetComponentInChildren<PendantMountSwitcher>() })
        {
            b.enabled = false;
            b.enabled = true;
        }
        // The red mount is forced on; after the messages it is expected to be hidden again, as on
        // any Classic panel.
        redMount.SetActive(true);
        AwardDataComponent data = AwardScene.Get(AwardID.COMBO_FINISHER);
        data.Unlock();
        Messenger<AwardDataComponent>.Invoke("SetAwardViewData", data);
        Messenger<GameType>.Invoke("UpgradeTierStatus", GameType.Classic);
        Assert.Equal("Earned 103", panel.GetComponentInChildren<AwardView>().descriptionLabel.text);
        Assert.False(redMount.activeSelf);
        Assert.Equal(2, AwardManager.instance.GetCurrentTier(GameType.Classic));
    }

    [Theory]
    [InlineData(GameType.Classic, 11, 12)]
    [InlineData(GameType.Classic, 12, 12)]
    public void LevelUpRaisesTheTierCappedPerGameType(GameType gameType, int tier, int expected)
    {
        // Starting from 11, one upgrade gives 12; starting from 12, the tier stays at 12, the
        // Classic cap. The other game type stays at tier 1, and the new tier is written back to
        // Status_ plus the type name.
        PlayerPrefs.SetInt("Status_" + gameType, tier);
        Engine.Reset();
        AwardScene.Register();
        Assert.NotNull(AwardManager.instance);
        Messenger<GameType>.Invoke("UpgradeTierStatus", gameType);
        Assert.Equal(expected, AwardManager.instance.GetCurrentTier(gameType));
        Assert.Equal(expected, PlayerPrefs.GetInt("Status_" + gameType));
        Assert.Equal(1, AwardManager.instance.GetCurrentTier(gameType == GameType.Classic ? GameType.CodeRed : GameType.Classic));
    }
}
