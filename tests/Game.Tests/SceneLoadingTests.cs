/*
 * Registers the scenes and screen prefabs that the menu and loading tests use, and checks the
 * game-over screen's retry and main buttons. MenuScenes.Register adds each scene as a builder run
 * when it loads. It keeps the built menu objects in static fields, which are read after MainMenu
 * loads, and registers the game-over, grip and calibration screens. Find and Click look objects up
 * by name among untagged ones. The test walks the retry path: the loading prefab appears, the old
 * level stays briefly, EmptyLoadingScene loads, and Classic comes back as a new object.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameTest;

/// <summary>
/// The scenes and screen prefabs of jobs 1-3, as the host builds them: "MainMenu" (the ring menu),
/// "EmptyLoadingScene" (SceneLoader), plain target levels, and the GameUI screens.
/// </summary>
static class MenuScenes
{
    /// <summary>
    /// Set by BuildMainMenu each time MainMenu loads; they hold the previous load's objects until
    /// then.
    /// </summary>
    public static GameObject Ring, ClassicItem, CodeRedItem, ClassicJewel, CodeRedJewel;
    public static GameObject ClassicPanel, CodeRedPanel, ClassicBG, CodeRedBG;

    public static void Register()
    {
        Engine.AddScene("EmptyLoadingScene", () => new GameObject("loader").AddComponent<SceneLoader>());
        foreach (string level in new[] { "Tutorial", "Classic", "Classic_oldschool", "CodeRed", "CodeRed_oldschool" })
        {
            // Each target level builds only an object named level, which the retry test uses to
            // tell a fresh load from the old one.
            Engine.AddScene(level, () => new GameObject("level"));
        }
        Engine.AddScene("MainMenu", BuildMainMenu);
        // Registered under GameUI/LoadingPrefab. Its clone is what the retry test looks for after
        // the click.
        Engine.AddResource("GameUI/LoadingPrefab", Engine.Asset("LoadingPrefab"));
        Screen("UI_GameOver", typeof(GameOverRetryButton), typeof(GameOverMainButton));
        AssumeThePosition();
        CalibrationScreen();
    }

    /// <summary>A screen prefab with one child button per component type, named after the type.</summary>
    public static GameObject Screen(string name, params System.Type[] buttons)
    {
        GameObject screen = ClassicScene.ScreenPrefab(name);
        // Each button child is named after its type, for example GameOverRetryButton, which is the
        // name Click is given.
        foreach (System.Type t in buttons) Child(screen, t.Name).AddComponent(t);
        return screen;
    }

    /// <summary>The active, untagged object of that name.</summary>
    public static GameObject Find(string name)
    {
        // Only objects left untagged are searched, so a tagged object with that name is not found.
        return GameObject.FindGameObjectsWithTag("Untagged").FirstOrDefault(g => g.name == name);
    }

    public static void Click(string name)
    {
        // If no such object exists, Find returns null and this line throws a
        // NullReferenceException.
        Find(name).SendMessage("OnClick");
    }

    static void BuildMainMenu()
    {
        new GameObject("logic").AddComponent<MainMenuLogic>();
        Ring = new GameObject("ring");
        UICenterOnChildCircle circle = Ring.AddComponent<UICenterOnChildCircle>();
        new GameObject("emitter").AddComponent<MenuItemEmitter>().childManager = circle;
        // The items sit at z = -5 and z = +5, on opposite sides of the ring; centring Code Red is
        // expected to turn it to 180° about y.
        ClassicItem = Item(circle, "classicItem", new Vector3(0f, 0f, -5f), typeof(ClassicButton), out ClassicJewel);
        CodeRedItem = Item(circle, "codeRedItem", new Vector3(0f, 0f, 5f), typeof(CodeRedButton), out CodeRedJewel);
        ClassicPanel = new GameObject("classicPanel");
        // Each panel listens for its own item, so only the centred item's panel is expected
        // active.
        ClassicPanel.AddComponent<MenuItemListener>().targetItem = ClassicItem;
        CodeRedPanel = new GameObject("codeRedPanel");
        CodeRedPanel.AddComponent<MenuItemListener>().targetItem = CodeRedItem;
        ClassicBG = Background("classicBG", ClassicItem, GameType.Classic);
        CodeRedBG = Background("codeRedBG", CodeRedItem, GameType.CodeRed);
        // The fader's entries pair each background with its game type, matching the linkers'
        // pairing of items with modes.
        new GameObject("bgFader").AddComponent<BGFader>().entries = new[]
        {
            new BGFader.BGEntry { targetObjectToFade = ClassicBG, listenerType = GameType.Classic },
            new BGFader.BGEntry { targetObjectToFade = CodeRedBG, listenerType = GameType.CodeRed },
        };
    }

    // A ring item, clickable to centre it, holding the mode's jewel button (focuser + mode button)
    // over its jewel sprite.
    static GameObject Item(UICenterOnChildCircle circle, string name, Vector3 pos, System.Type button, out GameObject jewel)
    {
        GameObject item = Child(circle.gameObject, name, pos.x, pos.y, pos.z);
        MenuItemFocuser focuser = item.AddComponent<MenuItemFocuser>();
        focuser.childManager = circle;
        focuser.targetItem = item;
        jewel = Child(item, name + "Jewel");
        // The jewel holds both the focuser and the mode button, so one OnClick reaches both. The
        // menu tests show a dim jewel only centres its item, while a lit one also picks the mode.
        jewel.AddComponent<JewelFocuser>().childManager = circle;
        jewel.AddComponent(button);
        JewelDimmer dimmer = Child(jewel, "sprite").AddComponent<JewelDimmer>();
        dimmer.targetItem = item;
        // Both jewels start dimmed. The menu test expects the centred item's jewel lit by 0.6 s
        // after load.
        dimmer.startDimmed = true;
        dimmer.dimTint = Color.gray;
        dimmer.undimTint = Color.white;
        return item;
    }

    static GameObject Background(string name, GameObject item, GameType mode)
    {
        BGToMenuLinker linker = new GameObject(name + "Linker").AddComponent<BGToMenuLinker>();
        linker.targetItem = item;
        linker.gameMode = mode;
        GameObject bg = new GameObject(name);
        bg.AddComponent<BGFadeListener>();
        bg.AddComponent<tk2dSprite>();
        return bg;
    }

    static GameObject AssumeThePosition()
    {
        GameObject screen = Screen("UI_AssumeThePosition", typeof(AssumePositionStartButton));
        ArrowSelection arrow = Child(screen, "arrow").AddComponent<ArrowSelection>();
        // Three grip buttons at x = -4, 0 and 4, each also carrying an auto-select keyed by its
        // own name.
        arrow.regularButton = Grip(screen, "regular", typeof(AssumePositionRegularButton), -4f);
        arrow.topDownButton = Grip(screen, "topdown", typeof(AssumePositionTopDownButton), 0f);
        arrow.customButton = Grip(screen, "custom", typeof(AssumePositionCustomButton), 4f);
        return screen;
    }

    static GameObject Grip(GameObject screen, string name, System.Type button, float x)
    {
        GameObject go = Child(screen, name, x);
        go.AddComponent(button);
        go.AddComponent<AssumePositionAutoSelect>().autoSelectName = name;
        return go;
    }

    static GameObject CalibrationScreen()
    {
        GameObject player = Engine.Asset("calibrationPlayer");
        player.AddComponent<PlayerControlForCalibration>();
        GameObject camera = Engine.Asset("calibrationCamera");
        camera.AddComponent<Camera>();
        GameObject bounds = Child(camera, "bounds");
        bounds.tag = "worldBoundsCalibration";
        // A 20 x 12 area under the calibration camera, carrying the tag the calibration bounds are
        // found by.
        bounds.transform.localScale = new Vector3(20f, 12f, 1f);
        bounds.AddComponent<WorldBoundary>();

        GameObject screen = Screen("UI_CustomCalibrationScreen", typeof(CalibrationSetButton));
        CalibrationScreenLogic logic = screen.AddComponent<CalibrationScreenLogic>();
        logic.playerPrefab = player;
        logic.calibrationCameraPrefab = camera;
        // The set button is wired to the logic component on its own screen.
        screen.GetComponentInChildren<CalibrationSetButton>().logic = logic;
        return screen;
    }
}

public class SceneLoadingTests : GameTest
{
    [Fact]
    public void GameOverRetryReloadsTheLevelThroughTheLoadingScene_AndMainGoesToTheMenu()
    {
        MenuScenes.Register();
        Application.LoadLevel("Classic");   // the first scene, as the example loads it
        // Keeps the first level object so the test can later see it destroyed by the reload.
        GameObject level = MenuScenes.Find("level");
        ScreenManager.instance.AddScreen("UI_GameOver");   // as GameFlowControl.EndGame does
        Run(0.1f);

        MenuScenes.Click("GameOverRetryButton");
        Assert.NotNull(MenuScenes.Find("LoadingPrefab(Clone)"));
        // After 0.25 s the old level is still loaded. The loop then steps at most 10 frames,
        // stopping once the loaded name changes.
        Run(0.25f);
        Assert.Equal("Classic", Application.loadedLevelName);
        for (int i = 0; i < 10 && Application.loadedLevelName == "Classic"; i++) Engine.Step(1f / 30f);
        Assert.Equal("EmptyLoadingScene", Application.loadedLevelName);
        Run(0.1f);
        Assert.Equal("Classic", Application.loadedLevelName);
        // The old object reads as null under Unity's equality once destroyed, and a new level
        // object must exist.
        Assert.True(level == null && MenuScenes.Find("level") != null);

        ScreenManager.instance.AddScreen("UI_GameOver");
        Run(0.1f);
        MenuScenes.Click("GameOverMainButton");
        // 0.6 s lets the main button's load complete, and the ring built by BuildMainMenu must be
        // present.
        Run(0.6f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(MenuScenes.Find("ring"));
    }
}
