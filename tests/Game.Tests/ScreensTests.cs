/*
 * Exercises the screen stack: ScreenManager.instance adds, covers, reveals, pops and removes
 * screens, while widget transitions, buttons and listeners act on them. ScreenKit builds each
 * screen prefab as a tagged asset with a GameScreen and a child panel that fades in and out. It
 * registers the prefab under GameUI/ so AddScreen can load it by name, and Live finds the shown
 * copy by its tag. Tests add screens, advance time with Run or Engine.Step, and check each
 * screen's State, activity, depth (z position) and destruction. Time scale is often set to 0 to
 * tell real-time timing from game-time timing. SignIn and Unlocked reach the Play Games layer for
 * the achievement checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Screen prefabs as ScreenManager loads them (Resources "GameUI/name"), shared by jobs 4-6.</summary>
static class ScreenKit
{
    /// <summary>A screen prefab whose child panel fades in inTime and out outTime seconds.</summary>
    public static GameObject Screen(string name, bool popUp = false, float inTime = 0.5f, float outTime = 0.5f)
    {
        // The tag equals the prefab name, so copies made from the prefab carry the tag that Live
        // searches for.
        GameObject s = Engine.Asset(name);
        s.tag = name;
        s.AddComponent<GameScreen>().isPopUp = popUp;
        // The fade sits on a child panel, not on the screen root. With both directions enabled it
        // takes the panel's alpha up from 0 over inTime and down to 0 over outTime. That fade
        // bounds how long entering and leaving take unless other transitions on the screen run
        // longer.
        WidgetAlphaTransition fade = Child<UIPanel>(s, "panel").gameObject.AddComponent<WidgetAlphaTransition>();
        fade.transitionInEnabled = fade.transitionOutEnabled = true;
        fade.alphaInTime = inTime;
        fade.alphaInStart = 0f;
        fade.alphaOutTime = outTime;
        fade.alphaOutEnd = 0f;
        // Registering under "GameUI/" plus the name is what lets AddScreen and button target names
        // find the prefab.
        Engine.AddResource("GameUI/" + name, s);
        return s;
    }

    /// <summary>A child of parent (a prefab or a live object) holding a T.</summary>
    public static T Child<T>(GameObject parent, string name = "child") where T : Component
    {
        return GameTest.Child(parent, name).AddComponent<T>();
    }

    /// <summary>The shown copy of a screen (tagged with its prefab name).</summary>
    public static GameObject Live(string name)
    {
        return GameObject.FindGameObjectWithTag(name);
    }

    public static void Click(Component button)
    {
        // SendMessage calls OnClick on every component of the button's GameObject, which presses a
        // button without any input event.
        button.gameObject.SendMessage("OnClick");
    }

    /// <summary>Signs the local player in to Play Games as the game's SocialGamingManager does.</summary>
    public static void SignIn()
    {
        // The one-frame step lets the new manager start before the caller goes on.
        new GameObject("socialGamingManager").AddComponent<SocialGamingManager>();
        Engine.Step(1f / 30f);
    }

    /// <summary>Whether Play Games holds the achievement as unlocked.</summary>
    public static bool Unlocked(string achievementId)
    {
        // An achievement counts only when its state is 0; an id missing from the metadata list
        // gives false.
        return PlayGameServices.getAllAchievementMetadata().Exists(a => a.achievementId == achievementId && a.state == 0);
    }
}

public class ScreensTests : GameTest
{
    [Fact]
    public void GoToCreditsThenBackRestoresMainMenu()
    {
        GameObject menu = ScreenKit.Screen("UI_MainMenu");
        GenericGoToScreenButton go = ScreenKit.Child<GenericGoToScreenButton>(menu, "credits");
        go.targetScreenName = "UI_CreditsScreen";
        GameObject credits = ScreenKit.Screen("UI_CreditsScreen", inTime: 1f, outTime: 1f);
        BackButton back = ScreenKit.Child<BackButton>(credits, "back");
        back.owningScreen = credits.GetComponent<GameScreen>();

        // The menu fades over 0.5 s and the credits over 1 s, and the timings below follow from
        // that. After 1 s the menu is fully in; 0.2 s after the click it is leaving; 0.7 s after
        // the click it is inactive and marked covered.
        GameScreen main = ScreenManager.instance.AddScreen("UI_MainMenu").GetComponent<GameScreen>();
        Run(1f);
        ScreenKit.Click(main.GetComponentInChildren<GenericGoToScreenButton>());
        GameObject c = ScreenKit.Live("UI_CreditsScreen");
        Run(0.2f);
        Assert.Equal(ScreenState.TransOff, main.State);
        Run(0.5f);
        Assert.False(main.gameObject.activeSelf);
        Assert.True(main.isCovered);

        // Back reactivates the menu at once and restarts its fade from near 0 while the credits
        // fade out.
        ScreenKit.Click(c.GetComponentInChildren<BackButton>());
        Assert.True(main.gameObject.activeSelf);
        Assert.Equal(ScreenState.TransOn, main.State);
        UIPanel panel = main.GetComponentInChildren<UIPanel>();
        Assert.True(panel.alpha < 0.1f);
        Run(0.9f);
        // Assert.True(c) relies on Unity's implicit bool for objects, which turns false once the
        // object is destroyed. The credits still exist at 0.9 s and are gone at 1.1 s, by which
        // time the menu's 0.5 s fade-in has reached alpha 1.
        Assert.True(c);
        Run(0.2f);
        Assert.False(c);
        Assert.Equal(ScreenState.Active, main.State);
        Assert.Equal(1f, panel.alpha);
    }
}

public class ScreenRulesTests : GameTest
{
    [Fact]
    public void DelayedScreenStaysHiddenForItsDelayInRealTimeWhileCoveredOneFadesAtOnce()
    {
        ScreenKit.Screen("A");
        ScreenKit.Screen("B");
        GameScreen a = ScreenManager.instance.AddScreen("A").GetComponent<GameScreen>();
        Run(1f);
        Time.timeScale = 0f;
        // With time scale 0, game time stands still, yet A starts leaving at once and is inactive
        // within 0.9 s. B appears between 0.9 and 1.1 s after the call, so both the delay and the
        // fade count real time.
        GameObject b = ScreenManager.instance.AddScreen("B", 1f);
        Assert.False(b.activeSelf);
        Assert.Equal(ScreenState.TransOff, a.State);
        Run(0.9f);
        Assert.False(b.activeSelf);
        Assert.False(a.gameObject.activeSelf);
        Run(0.2f);
        Assert.True(b.activeSelf);
    }

    [Fact]
    public void PopUpLeavesScreenBelowShownAndLeavesAlone()
    {
        ScreenKit.Screen("A");
        GameObject prefab = ScreenKit.Screen("P", popUp: true);
        ScreenKit.Child<GenericExitButton>(prefab).screen = prefab.GetComponent<GameScreen>();
        GameScreen a = ScreenManager.instance.AddScreen("A").GetComponent<GameScreen>();
        GameObject p = ScreenManager.instance.AddScreen("P");
        Run(1f);
        Assert.Equal(ScreenState.Active, a.State);
        Assert.False(a.isCovered);
        // The pop-up gets a lower z than A, putting it in front, while A stays active and
        // uncovered.
        Assert.True(p.transform.position.z < a.transform.position.z);
        ScreenKit.Click(p.GetComponentInChildren<GenericExitButton>());
        Run(1f);
        Assert.False(p);
        Assert.Equal(ScreenState.Active, a.State);
        // Popping A leaves the stack empty. The second PopScreen is made on that empty stack, and
        // the test passes only if it does not throw.
        ScreenManager.instance.PopScreen();
        Run(1f);
        Assert.False(a);
        ScreenManager.instance.PopScreen();
    }

    [Fact]
    public void RemoveScreenAtOnceBringsBackTheCoveredScreenAndFreesItsDepth()
    {
        ScreenKit.Screen("A");
        ScreenKit.Screen("B");
        GameScreen a = ScreenManager.instance.AddScreen("A").GetComponent<GameScreen>();
        GameObject b = ScreenManager.instance.AddScreen("B");
        Run(1f);
        // Passing true removes B at once instead of after its fade. One frame later B is destroyed
        // and A is active again.
        ScreenManager.instance.RemoveScreen(b, true);
        Engine.Step(1f / 30f);
        Assert.False(b);
        Assert.True(a.gameObject.activeSelf);
        // The re-added B is expected at z -0.5, the depth that B's removal freed.
        Assert.Equal(-0.5f, ScreenManager.instance.AddScreen("B").transform.position.z);
    }

    [Fact]
    public void RemovingAllScreensButOnePutsTheNextScreenInFrontOfIt()
    {
        foreach (string n in new[] { "A", "B", "C" }) ScreenKit.Screen(n);
        GameObject a = ScreenManager.instance.AddScreen("A");
        GameObject b = ScreenManager.instance.AddScreen("B");
        // A is expected to be gone without any time passing. C, added afterwards, is expected in
        // front of the kept B, with a lower z.
        ScreenManager.instance.RemoveAllScreensExcept(b);
        Assert.False(a);
        Assert.True(ScreenManager.instance.AddScreen("C").transform.position.z < b.transform.position.z);
    }

    [Fact]
    public void ExitingFullScreenBringsBackScreensDownToTheFirstFullOne()
    {
        foreach (string n in new[] { "Z", "A", "C" }) ScreenKit.Screen(n);
        ScreenKit.Screen("P", popUp: true);
        // The stack from the bottom is Z, A, the pop-up P, then C, and each add gets 1 s to
        // finish. Because C covers all three, Z, A and P are inactive.
        GameScreen[] stack = new GameScreen[4];
        string[] names = { "Z", "A", "P", "C" };
        for (int i = 0; i < 4; i++)
        {
            stack[i] = ScreenManager.instance.AddScreen(names[i]).GetComponent<GameScreen>();
            Run(1f);
        }
        Assert.All(stack[..3], s => Assert.False(s.gameObject.activeSelf));
        // When C exits, the reveal goes down through the pop-up P to A, the first full screen, and
        // stops there. A and P turn Active while Z stays inactive and covered. stack[..3] covers
        // indices 0 to 2; stack[1..3] covers A and P.
        stack[3].ExitScreen();
        Run(1f);
        Assert.False(stack[3]);
        Assert.False(stack[0].gameObject.activeSelf);
        Assert.True(stack[0].isCovered);
        Assert.All(stack[1..3], s => Assert.Equal(ScreenState.Active, s.State));
    }

    [Fact]
    public void WidgetTransitionsTimeTheScreenAndReturnToTheirPoseWhenItComesBack()
    {
        GameObject prefab = ScreenKit.Screen("A");
        WidgetPositionTransition move = ScreenKit.Child<WidgetPositionTransition>(prefab, "title");
        move.transitionInEnabled = move.transitionOutEnabled = true;
        move.transInStartPosition = new Vector3(0, -10, 0);
        move.positionOutDelay = 0.5f;
        move.transOutEndPosition = new Vector3(0, 10, 0);
        WidgetScaleTransition grow = ScreenKit.Child<WidgetScaleTransition>(prefab, "logo");
        grow.transitionInEnabled = grow.transitionOutEnabled = true;
        grow.scaleOutDelay = 0.25f;
        grow.transOutEndScale = Vector3.zero;
        WidgetRotationTransition spin = ScreenKit.Child<WidgetRotationTransition>(prefab, "badge");
        spin.transitionInEnabled = spin.transitionOutEnabled = true;
        spin.transOutEndRotation = new Vector3(0, 0, 90);
        ScreenKit.Screen("B");

        GameScreen a = ScreenManager.instance.AddScreen("A").GetComponent<GameScreen>();
        Transform title = a.GetComponentInChildren<WidgetPositionTransition>().transform;
        Transform logo = a.GetComponentInChildren<WidgetScaleTransition>().transform;
        Transform badge = a.GetComponentInChildren<WidgetRotationTransition>().transform;
        // Right after AddScreen the title sits at its start y of -10; 1.1 s later it has reached
        // its rest position at 0.
        Assert.Equal(-10f, title.localPosition.y);
        Run(1.1f);
        Assert.Equal(0f, title.localPosition.y, 3);
        ScreenManager.instance.AddScreen("B");
        // 1.4 s after B arrives, A is still leaving, well past its 0.5 s panel fade, because the
        // title's 0.5 s out delay holds it. By 1.6 s A is inactive, the logo is scaled to zero and
        // the badge is turned 90 degrees.
        Run(1.4f);
        Assert.Equal(ScreenState.TransOff, a.State);
        Assert.True(title.localPosition.y > 5f);
        Run(0.2f);
        Assert.False(a.gameObject.activeSelf);

        Assert.Equal(Vector3.zero, logo.localScale);
        Assert.Equal(90f, badge.localEulerAngles.z, 3);

        // Popping B brings A back. Without any step, the logo and badge are expected back to scale
        // one and 0 degrees, and the title at its start y of -10.
        ScreenManager.instance.PopScreen();
        Assert.Equal(Vector3.one, logo.localScale);
        Assert.Equal(0f, badge.localEulerAngles.z, 3);
        Assert.Equal(-10f, title.localPosition.y);
    }
}

public class ScreenWidgetsTests : GameTest
{
    static AnimationClip Clip(string name, float length)
    {
        return new AnimationClip { name = name, length = length };
    }

    [Fact]
    public void CannedTransitionPlaysItsClipsAndTheirLengthsTimeTheScreen()
    {
        GameObject prefab = ScreenKit.Screen("A");
        WidgetCannedTransition canned = ScreenKit.Child<WidgetCannedTransition>(prefab);
        canned.gameObject.AddComponent<Animation>();
        canned.transitionInEnabled = canned.transitionOutEnabled = true;
        canned.transInAnim = Clip("in", 0.8f);
        canned.transOutAnim = Clip("out", 1.2f);

        // The in clip plays as soon as the screen is added. On exit the 1.2 s out clip keeps A
        // alive past the panel's 0.5 s fade: A is still active at about 1.13 s and destroyed by
        // about 1.23 s.
        GameScreen a = ScreenManager.instance.AddScreen("A").GetComponent<GameScreen>();
        Animation anim = a.GetComponentInChildren<Animation>();
        Assert.True(anim.IsPlaying("in"));
        Run(1f);
        a.ExitScreen();
        Engine.Step(1f / 30f);
        Assert.True(anim.IsPlaying("out"));
        Run(1.1f);
        Assert.True(a.gameObject.activeSelf);
        Run(0.1f);
        Assert.False(a);
    }

    [Fact]
    public void CascadePlaysOneObjectPerGapAfterItsDelayThenDestroysItsObject()
    {
        GameObject prefab = ScreenKit.Screen("A");
        CascadeTransitionIn cascade = ScreenKit.Child<CascadeTransitionIn>(prefab, "cascade");
        cascade.initialDelay = 0.5f;
        cascade.gapDelay = 0.2f;
        cascade.animationName = "pop";
        cascade._cascadedObjects = new List<GameObject>();
        // The three children with an Animation are the only Animations under the screen, so items
        // holds exactly the cascaded objects, in order.
        for (int i = 0; i < 3; i++)
            cascade._cascadedObjects.Add(ScreenKit.Child<Animation>(cascade.gameObject).gameObject);

        GameObject a = ScreenManager.instance.AddScreen("A");
        Animation[] items = a.GetComponentsInChildren<Animation>();
        // With a 0.5 s initial delay and 0.2 s gaps, the objects start at 0.5, 0.7 and 0.9 s. At
        // 0.45 s none plays and at 0.55 s only the first does. By 1.0 s the third plays, the
        // CascadeTransitionIn is gone and the screen remains.
        Run(0.45f);
        Assert.DoesNotContain(items, i => i.IsPlaying("pop"));
        Run(0.1f);
        Assert.True(items[0].IsPlaying("pop"));
        Assert.False(items[1].IsPlaying("pop"));
        Run(0.45f);
        Assert.True(items[2].IsPlaying("pop"));
        Assert.False(a.GetComponentInChildren<CascadeTransitionIn>());
        Assert.True(a);
    }

    [Fact]
    public void CombinedTransitionFollowsGameTime()
    {
        GameObject prefab = ScreenKit.Screen("A");
        WidgetTransition move = ScreenKit.Child<WidgetTransition>(prefab);
        move.transInPositionEnabled = true;
        move.transInStartPosition = new Vector3(-5, 0, 0);

        // With time scale 0 the widget stays at -5 through 2 s of real time. Once time scale is 1
        // it reaches 0 within 1.1 s, so this transition runs on game time, unlike the panel fades.
        Time.timeScale = 0f;
        Transform widget = ScreenManager.instance.AddScreen("A").GetComponentInChildren<WidgetTransition>().transform;
        Run(2f);
        Assert.Equal(-5f, widget.localPosition.x);
        Time.timeScale = 1f;
        Run(1.1f);
        Assert.Equal(0f, widget.localPosition.x, 3);
    }
}

public class ScreenButtonsTests : GameTest
{
    [Theory]
    [InlineData(RuntimePlatform.Android, true)]
    [InlineData(RuntimePlatform.IPhonePlayer, false)]
    public void EscapeWorksTheTopBackButtonOnAndroidOnly(RuntimePlatform platform, bool closes)
    {
        foreach (string name in new[] { "Z", "A" })
        {
            GameObject prefab = ScreenKit.Screen(name);
            ScreenKit.Child<BackButton>(prefab).owningScreen = prefab.GetComponent<GameScreen>();
        }
        // The platform is set per row, before either screen is added.
        Application.platform = platform;
        GameObject z = ScreenManager.instance.AddScreen("Z");
        Run(1f);
        GameObject a = ScreenManager.instance.AddScreen("A");
        Run(1f);
        // Held down, the key closes the top screen only, not the one that comes back below it.
        Input.SetKey(KeyCode.Escape, true);
        // The 2.5 s hold outlasts A's 0.5 s fade, so Z is back on top while the key is still down.
        // On iPhone, A is expected to stay.
        Run(2.5f);
        Assert.Equal(closes, !a);
        Assert.True(z);
    }

    [Fact]
    public void ButtonIgnoresClicksForOneSecondOfRealTime()
    {
        ScreenKit.Child<GenericGoToScreenButton>(ScreenKit.Screen("A")).targetScreenName = "P";
        ScreenKit.Screen("P", popUp: true);
        GenericGoToScreenButton go = ScreenManager.instance.AddScreen("A").GetComponentInChildren<GenericGoToScreenButton>();
        Run(0.5f);
        // Time scale 0 shows that the lockout counts real time. The first click works; the second,
        // 0.9 s later, is ignored, leaving one P; the third, 1.1 s after the first, opens a second
        // P. Had the first click been ignored, the third would fall within a second of the second
        // and the count would not reach 2.
        Time.timeScale = 0f;
        ScreenKit.Click(go);
        Run(0.9f);
        ScreenKit.Click(go);
        Assert.Single(GameObject.FindGameObjectsWithTag("P"));
        Run(0.2f);
        ScreenKit.Click(go);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("P").Length);
    }

    [Theory]
    [InlineData("UI_CreditsScreen", true)]
    [InlineData("UI_OptionsScreen", false)]
    public void OnlyOpeningTheCreditsGrantsTheirAward(string target, bool award)
    {
        ScreenKit.SignIn();
        ScreenKit.Screen(target);
        GameObject button = new GameObject("button");
        button.AddComponent<GenericGoToScreenButton>().targetScreenName = target;
        // The button belongs to no screen, yet its click alone shows the target. Only the credits
        // target unlocks AWARD_CULPRITS for the signed-in player.
        ScreenKit.Click(button.transform);
        Assert.True(ScreenKit.Live(target));
        Assert.Equal(award, ScreenKit.Unlocked(SocialGamingManager.AWARD_CULPRITS));
    }

    [Fact]
    public void OpenUrlButtonLogsTheClick()
    {
        GameObject button = new GameObject("button");
        button.AddComponent<GenericOpenURLButton>().url = "http://example.com";
        // The expected event name is "clicked_" followed by the URL.
        ScreenKit.Click(button.transform);
        Assert.Contains(FlurryAndroid.loggedEvents, e => e.eventName == "clicked_http://example.com");
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AchievementToastShowsTheNameOnlyWhileTheListenerIsEnabled(bool enabled)
    {
        GameObject prefab = ScreenKit.Screen("UI_Toast", popUp: true);
        AchievementToast toast = prefab.AddComponent<AchievementToast>();
        toast.achievementName = ScreenKit.Child<UILabel>(prefab);
        toast.shadowLabel = ScreenKit.Child<UILabel>(prefab);
        GameObject listener = new GameObject("toasts");
        // With the listener component disabled, no UI_Toast copy is expected to appear at all.
        listener.AddComponent<AchievementToastListener>().enabled = enabled;

        Messenger<string>.Invoke("ShowAchievementToast", "Dots. Moar Dots.");
        GameObject shown = ScreenKit.Live("UI_Toast");
        Assert.Equal(enabled, shown);
        if (!enabled) return;
        Assert.All(shown.GetComponentsInChildren<UILabel>(), l => Assert.Equal("Dots. Moar Dots.", l.text));
        // Both labels carry the achievement name. The toast is not yet exiting at 1.9 s and is
        // destroyed by 2.6 s.
        Run(1.9f);
        Assert.False(shown.GetComponent<GameScreen>().IsExiting);
        Run(0.7f);
        Assert.False(shown);
    }

    [Theory]
    [InlineData(true, "Challenge Sent", 2f, "challengeSent")]
    [InlineData(false, "Rider beat your score!", 5f, "challengeCompleted")]
    public void ChallengeMessagesShowTheConfirmationScreen(bool sent, string text, float shownFor, string logged)
    {
        GameObject prefab = ScreenKit.Screen("UI_ChallengeSent", popUp: true);
        // TimedDismiss's 5 s matches the completed row. The sent row expects the exit to begin
        // near 2 s, earlier than that delay.
        prefab.AddComponent<TimedDismiss>().delay = 5f;
        ChallengeMessage message = prefab.AddComponent<ChallengeMessage>();
        message.labels = new List<UILabel> { ScreenKit.Child<UILabel>(prefab), ScreenKit.Child<UILabel>(prefab) };
        new GameObject("challenges").AddComponent<ChallengeListener>();

        // A sent challenge shows the fixed "Challenge Sent" text, and a completed one shows the
        // message it was given. Each logs its own event, checked as the last one logged.
        if (sent) Messenger.Invoke("ChallengeSent");
        else Messenger<string>.Invoke("ChallengeCompleted", text);
        GameScreen shown = ScreenKit.Live("UI_ChallengeSent").GetComponent<GameScreen>();
        Assert.All(shown.GetComponent<ChallengeMessage>().labels, l => Assert.Equal(text, l.text));
        Assert.Equal(logged, FlurryAndroid.loggedEvents[^1].eventName);
        // The start of the exit is pinned between shownFor minus 0.1 and shownFor plus 0.1
        // seconds.
        Run(shownFor - 0.1f);
        Assert.False(shown.IsExiting);
        Run(0.2f);
        Assert.True(shown.IsExiting);
    }
}
