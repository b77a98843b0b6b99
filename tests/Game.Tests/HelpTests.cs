/*
 * Tests the help screen: opening it from the main menu's help button, switching panels by tab, the
 * intro that centres a page, and the credits auto-scroller. HelpScreen builds the "UI_HelpScreen"
 * screen with three panels and one tab per panel index. MenuHelpButton builds the menu's button
 * with an optional jewel dimmer. Clicks go through ScreenKit, and the opened screen is a live copy
 * found with ScreenKit.Live.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelpTests : GameTest
{
    /// <summary>The help screen prefab: three panels and a button for each.</summary>
    static void HelpScreen()
    {
        GameObject help = ScreenKit.Screen("UI_HelpScreen");
        HelpPanelsHandler handler = help.AddComponent<HelpPanelsHandler>();
        handler.panels = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            handler.panels.Add(ScreenKit.Child<UIPanel>(help, "panel" + i).gameObject);
            ScreenKit.Child<HelpShowPanelButton>(help, "tab" + i).panelIndex = i;
        }
    }

    /// <summary>The main menu's help button, with or without its jewel.</summary>
    static HelpButton MenuHelpButton(bool jewel)
    {
        GameObject menu = new GameObject("menu");
        HelpButton button = ScreenKit.Child<HelpButton>(menu, "help");
        if (jewel) ScreenKit.Child<JewelDimmer>(button.gameObject, "jewel").targetItem = button.gameObject;
        return button;
    }

    static bool[] Shown(GameObject help)
    {
        // Reads which panels are active, in panel order, from the given copy's handler.
        return help.GetComponent<HelpPanelsHandler>().panels.ConvertAll(p => p.activeSelf).ToArray();
    }

    [Fact]
    public void HelpButtonOpensHelpAndTabsShowTheirPanel()
    {
        ScreenKit.SignIn();
        HelpScreen();
        HelpButton button = MenuHelpButton(true);
        Run(0.1f);
        ScreenKit.Click(button);
        GameObject help = ScreenKit.Live("UI_HelpScreen");
        Run(0.1f);
        // Opening shows only the first panel and unlocks the seek-help award. Clicking the third
        // tab then shows only the third panel.
        Assert.Equal(new[] { true, false, false }, Shown(help));
        Assert.True(ScreenKit.Unlocked(SocialGamingManager.AWARD_SEEK_HELP));

        HelpShowPanelButton[] tabs = help.GetComponentsInChildren<HelpShowPanelButton>();
        ScreenKit.Click(tabs[2]);
        Assert.Equal(new[] { false, false, true }, Shown(help));
    }

    [Theory]
    [InlineData(false, false, true)]
    [InlineData(true, false, true)]
    [InlineData(true, true, false)]
    public void HelpOpensOnlyWhileItsJewelIsLit(bool jewel, bool menuMovedOn, bool opens)
    {
        ScreenKit.SignIn();
        HelpScreen();
        HelpButton button = MenuHelpButton(jewel);
        Run(0.1f);
        // Rows: with no jewel the button opens help; with a jewel on the current menu it opens;
        // with a jewel after the menu has moved on to another object it does not open, and the
        // award stays locked.
        if (menuMovedOn) Messenger<GameObject>.Invoke("OnMainMenuChanged", new GameObject("classic"));
        ScreenKit.Click(button);
        Assert.Equal(opens, ScreenKit.Live("UI_HelpScreen"));
        Assert.Equal(opens, ScreenKit.Unlocked(SocialGamingManager.AWARD_SEEK_HELP));
    }

    [Fact]
    public void IntroCentresTheTargetPageAfterItsDelayInRealTimeAndDotsFollow()
    {
        GameObject help = ScreenKit.Screen("UI_HelpScreen");
        GameObject pages = Child(help, "pages");
        UICenterOnChild centre = pages.AddComponent<UICenterOnChild>();
        HelpMenuIntro intro = pages.AddComponent<HelpMenuIntro>();
        for (int i = 0; i < 2; i++)
        {
            GameObject page = Child(pages, "page" + i, 10 * i);
            PageSelector dot = ScreenKit.Child<UISprite>(help, "dot" + i).gameObject.AddComponent<PageSelector>();
            dot.centerManager = centre;
            dot.targetPage = page;
            // Assigned on each pass, so the intro's target ends as the second page, at local x =
            // 10.
            intro.targetPage = page;
        }

        // A time scale of 0 shows the intro runs on real time. At 0.3 s both dots are clear. By
        // 0.5 s the second page's dot is lit, the pages sit at x = -10 to centre it, and the intro
        // is disabled.
        Time.timeScale = 0f;
        GameObject shown = ScreenManager.instance.AddScreen("UI_HelpScreen");
        UISprite[] dots = shown.GetComponentsInChildren<UISprite>();
        Run(0.3f);
        Assert.All(dots, d => Assert.Equal(0f, d.color.a));
        Run(0.2f);
        Assert.Equal(new[] { 0f, 1f }, System.Array.ConvertAll(dots, d => d.color.a));
        Assert.Equal(-10f, shown.GetComponentInChildren<UICenterOnChild>().transform.localPosition.x, 3);
        Assert.False(shown.GetComponentInChildren<HelpMenuIntro>().enabled);
    }

    [Fact]
    public void AutoScrollerScrollsEachFrameAndStopsAtTheEnd()
    {
        AutoScroller scroller = new GameObject("credits").AddComponent<AutoScroller>();
        scroller.scrollSpeed = 0.3f;
        UIScrollBar bar = scroller.GetComponent<UIScrollBar>();
        // The checks fit a fixed 0.3 per step whatever the step's length: 0.3, 0.6, 0.9, then
        // clamped at 1 on the fourth step, where the scroller is turned off.
        Engine.Step(0.5f);
        Engine.Step(0.01f);
        Assert.Equal(0.6f, bar.scrollValue, 4);
        Engine.Step(0.01f);
        Assert.True(scroller.enabled);
        Engine.Step(0.01f);
        Assert.Equal(1f, bar.scrollValue);
        Assert.False(scroller.enabled);
    }
}
