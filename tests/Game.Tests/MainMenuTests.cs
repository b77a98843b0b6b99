/*
 * Drives the ring menu scene through clicks sent with SendMessage and simulated time from Run.
 * Each test then checks which item is centred, which jewel is lit, which panels and backgrounds
 * are active, what level UIState records and which analytics events were logged. Every test calls
 * MenuScenes.Register first, because the scenes and screens it loads are registered there. The
 * mode-button theory skips the menu and adds its button to a bare object.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Finds the dimmer on the jewel's sprite child, which is where MenuScenes.Item adds it.
    /// </summary>
    static JewelDimmer Dimmer(GameObject jewel) { return jewel.GetComponentInChildren<JewelDimmer>(); }

    [Fact]
    public void CentringCodeRedSwapsJewelsPanelsAndBackgrounds_ThenItsButtonPicksTheLevelAndOpensTheGripScreen()
    {
        MenuScenes.Register();
        Application.LoadLevel("MainMenu");
        Run(0.6f);
        Assert.Equal(MenuScenes.ClassicItem, MenuScenes.Ring.GetComponent<UICenterOnChildCircle>().centeredObject);
        Assert.True(Dimmer(MenuScenes.ClassicJewel).IsLit());
        Assert.False(Dimmer(MenuScenes.CodeRedJewel).IsLit());
        Assert.True(MenuScenes.ClassicPanel.activeSelf);
        Assert.False(MenuScenes.CodeRedPanel.activeSelf);
        Assert.False(MenuScenes.CodeRedBG.activeSelf);
        Assert.Contains(FlurryAndroid.loggedEvents, e => e.eventName == "view_MainMenu");

        // The first click, on the dim Code Red jewel, only turns the ring. Once that jewel is
        // centred and lit, the second click below chooses the mode.
        MenuScenes.CodeRedJewel.SendMessage("OnClick");
        Run(1.1f);
        // Code Red's item sits at z = +5, opposite Classic's at z = -5, so centring it turns the
        // ring half a turn, to 180°, checked to one decimal place.
        Assert.Equal(180f, MenuScenes.Ring.transform.localEulerAngles.y, 1);
        Assert.True(Dimmer(MenuScenes.CodeRedJewel).IsLit());
        Assert.False(Dimmer(MenuScenes.ClassicJewel).IsLit());
        Assert.True(MenuScenes.CodeRedPanel.activeSelf);
        Assert.False(MenuScenes.ClassicPanel.activeSelf);
        Assert.True(MenuScenes.CodeRedBG.activeSelf);
        Assert.False(MenuScenes.ClassicBG.activeSelf);
        // Full alpha shows the background has finished fading in, not merely been activated.
        Assert.Equal(1f, MenuScenes.CodeRedBG.GetComponent<tk2dSprite>().color.a);

        MenuScenes.CodeRedJewel.SendMessage("OnClick");
        // The level is recorded at once, with no time run. The grip screen appears between 0.4 s
        // and 0.6 s after the click.
        Assert.Equal("CodeRed", UIState.Instance.LevelToLoad);
        Run(0.4f);
        Assert.Null(MenuScenes.Find("UI_AssumeThePosition(Clone)"));
        Run(0.2f);
        Assert.NotNull(MenuScenes.Find("UI_AssumeThePosition(Clone)"));
    }

    [Theory]
    [InlineData("ClassicButton", 0, 0, "Tutorial", "selected_classic")]
    [InlineData("ClassicButton", 1, 0, "Classic", "selected_classic")]
    [InlineData("ClassicButton", 1, 1, "Classic_oldschool", "selected_classic_oldschool")]
    [InlineData("CodeRedButton", 0, 0, "CodeRed", "selected_codered")]
    [InlineData("CodeRedButton", 0, 1, "CodeRed_oldschool", "selected_codered_oldschool")]
    public void ModeButtonPicksTheLevelAndLogsOneSelection(string button, int tutComplete, int oldSchool, string level, string selection)
    {
        MenuScenes.Register();
        // Nothing in src writes these: the tutorial's end and an old-school option would.
        PlayerPrefs.SetInt("tutcomplete", tutComplete);
        PlayerPrefs.SetInt("classic_oldschool", oldSchool);
        PlayerPrefs.SetInt("codered_oldschool", oldSchool);
        // No JewelDimmer below it: the button counts as lit.
        new GameObject("button").AddComponent(typeof(ClassicButton).Assembly.GetType(button)).SendMessage("OnClick");

        Assert.Equal(level, UIState.Instance.LevelToLoad);
        // Exactly one selected_ event is logged. For example, ClassicButton with both prefs at 1
        // logs only selected_classic_oldschool.
        Assert.Equal(new[] { selection }, FlurryAndroid.loggedEvents.Select(e => e.eventName).Where(n => n.StartsWith("selected_")));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ClickingTheOtherItemOrItsDimJewelCentresIt_WithoutChoosingTheMode(bool viaJewel)
    {
        MenuScenes.Register();
        Application.LoadLevel("MainMenu");
        Run(0.2f);
        // A marker value: had the click chosen a mode, LevelToLoad would no longer read "none".
        UIState.Instance.LevelToLoad = "none";

        (viaJewel ? MenuScenes.CodeRedJewel : MenuScenes.CodeRedItem).SendMessage("OnClick");
        Run(0.6f);

        Assert.Equal(MenuScenes.CodeRedItem, MenuScenes.Ring.GetComponent<UICenterOnChildCircle>().centeredObject);
        Assert.True(Dimmer(MenuScenes.CodeRedJewel).IsLit());
        Assert.Equal("none", UIState.Instance.LevelToLoad);
        Assert.Null(MenuScenes.Find("UI_AssumeThePosition(Clone)"));
    }

    [Fact]
    public void TurningAwayAndStraightBackKeepsTheItemsPanelAndBackgroundShown()
    {
        MenuScenes.Register();
        Application.LoadLevel("MainMenu");
        Run(0.6f);
        // Clicks Classic again 0.1 s into the turn toward Code Red, before Code Red is reached.
        // After 1 s, Classic's panel and background must still be fully shown.
        MenuScenes.CodeRedItem.SendMessage("OnClick");
        Run(0.1f);
        MenuScenes.ClassicItem.SendMessage("OnClick");
        Run(1f);
        Assert.True(MenuScenes.ClassicPanel.activeSelf);
        Assert.True(MenuScenes.ClassicBG.activeSelf);
        Assert.Equal(1f, MenuScenes.ClassicBG.GetComponent<tk2dSprite>().color.a);
    }
}
