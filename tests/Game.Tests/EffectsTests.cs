/*
 * Drives the screen effects frame by frame through the Run helper: camera shake, white flash, slow
 * motion, freeze-frame hit stops, timed enablers, and the screen-size choice of NGUI atlas and
 * font. Each test builds its own objects, with the Camera helper or by hand. Several start
 * inactive so that all of their components start together. The checks then read the shared state
 * the effects leave behind, such as Time.timeScale, Time.fixedDeltaTime, camera position and
 * sprite alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Effects.</summary>
public class EffectsTests : GameTest
{
    /// <summary>
    /// Builds a main-camera-tagged camera at (1, 2, -10) carrying the shake, white-flash and
    /// slow-motion handlers. Any layer other than "Default" marks its shake as UI-specific, which
    /// keeps the two cameras in the layer test apart.
    /// </summary>
    static GameObject Camera(string layer)
    {
        GameObject cam = new GameObject("cam") { tag = "MainCamera", layer = LayerMask.NameToLayer(layer) };
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(1f, 2f, -10f);
        cam.AddComponent<CameraShakeEffects>().isUISpecificShake = layer != "Default";
        cam.AddComponent<CameraWhiteFlash>().whiteSprite = new GameObject("white").AddComponent<tk2dSprite>();
        cam.AddComponent<SloMotionHandler>();
        return cam;
    }

    [Fact]
    public void ABossDeathTimelineSlowsShakesFlashesSwapsAndRecovers()
    {
        GameObject cam = Camera("Default");
        tk2dSprite white = cam.GetComponent<CameraWhiteFlash>().whiteSprite;
        GameObject fx = new GameObject("fx");
        fx.AddComponent<ScreenShakeTrigger>().amount = 0.3f;
        fx.GetComponent<ScreenShakeTrigger>().time = 0.5f;
        fx.AddComponent<WhiteFlashTrigger>().alpha = 2f;
        // fx and boss start inactive so nothing fires before the togglers' timed lists are filled
        // in. The object toggler switches fx on 0.5 s in, and the script toggler enables the swap
        // 1 s in.
        fx.SetActive(false);
        GameObject boss = new GameObject("boss");
        boss.SetActive(false);
        GameObject live = Child(boss, "live", 3f, 4f);
        GameObject deadPrefab = Engine.Asset("dead");
        SwapPrefab swap = boss.AddComponent<SwapPrefab>();
        swap.prefabToSwap = deadPrefab;
        swap.targetLiveObject = live;
        swap.enabled = false;
        GameObjectToggler objects = boss.AddComponent<GameObjectToggler>();
        objects.ignoreTimescale = true;
        objects.objects = new List<GameObjectEnablerHelper> { new GameObjectEnablerHelper { target = fx, delay = 0.5f } };
        ScriptToggler scripts = boss.AddComponent<ScriptToggler>();
        scripts.scripts = new List<ScriptTrigger> { new ScriptTrigger { targetScript = swap, delay = 1f } };
        // Activating boss starts both togglers at once. The object toggler has ignoreTimescale
        // set, and its fx delay runs while slow motion is on.
        boss.SetActive(true);

        cam.GetComponent<SloMotionHandler>().StartSlowingDown();
        Run(0.6f);
        Assert.InRange(Time.timeScale, 0.39f, 0.41f);
        // The fixed step follows the time scale: 1/60 × 0.4 = 1/150. 0.6 s is 18 frames of 1/30 s.
        Assert.Equal(1f / 150f, Time.fixedDeltaTime, 5);
        Assert.True(white.gameObject.activeSelf);
        // The flash alpha was set to 2, yet the check expects 0.9 to 1, so the value shown is
        // capped at full opacity.
        Assert.InRange(white.color.a, 0.9f, 1f);
        Assert.NotEqual(new Vector3(1f, 2f, -10f), cam.transform.position);
        Assert.True(live);

        // The shake ends while time speeds up again; the speed-up still finishes.
        Run(3f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f / 60f, Time.fixedDeltaTime, 5);
        Assert.Equal(2f, cam.transform.position.y);
        Assert.False(white.gameObject.activeSelf);
        Assert.False(live);
        // The swapped-in copy becomes boss's first child and replaces the live object. Boss sits
        // at the origin, so live's local (3, 4) is also the world position checked below.
        Transform dead = boss.transform.GetChild(0);
        Assert.Equal("dead(Clone)", dead.name);
        Assert.Equal(new Vector3(3f, 4f, 0f), dead.position);
    }

    [Fact]
    public void CamShakeReachesOnlyTheCameraOnItsLayerAndAUICameraComesBackExactlyFromOverlappingShakes()
    {
        GameObject game = Camera("Default");
        // Both cameras share the same start position. Only the "2D UI" one is flagged for UI
        // shakes.
        GameObject ui = Camera("2D UI");
        UIScreenShakeTransition transition = new GameObject("ui").AddComponent<UIScreenShakeTransition>();
        transition.amount = 0.5f;
        transition.time = 0.3f;
        transition.delay = 0.2f;
        // The transition waits out its 0.2 s delay. At 0.15 s (5 frames) the UI camera is still,
        // and at 0.35 s it moves while the game camera stays put.
        Run(0.15f);
        Assert.Equal(new Vector3(1f, 2f, -10f), ui.transform.position);
        Run(0.2f);
        Assert.NotEqual(new Vector3(1f, 2f, -10f), ui.transform.position);
        Assert.Equal(new Vector3(1f, 2f, -10f), game.transform.position);
        // A second shake aimed at the UI layer overlaps the first. 0.4 s later both are over, and
        // the camera must be exactly back at its start, not drifted by the overlap.
        Messenger<float, float, int>.Invoke("camShake", 0.5f, 0.3f, ui.layer);
        Run(0.4f);
        Assert.Equal(new Vector3(1f, 2f, -10f), ui.transform.position);
    }

    [Fact]
    public void AHitStopHoldsGameTimersForItsRealSecondsAndAShorterOneDoesNotCutIt()
    {
        GameObject target = new GameObject("target");
        ScriptDisabler disabler = target.AddComponent<ScriptDisabler>();
        disabler.targetScript = target.AddComponent<BasicAudioTrigger>();
        disabler.delay = 0.5f;
        // Worked timing: the 1 s freeze starts at 0, and the 0.1 s freeze at 0.5 s must not
        // shorten it. Game time therefore resumes at 1 s, and the disabler's 0.5 s delay ends near
        // 1.5 s. At 1.4 s the script is still enabled, and at 1.6 s it is off.
        FreezeFrameScript.FreezeGame(1f);
        Run(0.5f);
        FreezeFrameScript.FreezeGame(0.1f);
        Run(0.9f);
        Assert.True(disabler.targetScript.enabled);
        Run(0.2f);
        Assert.False(disabler.targetScript.enabled);
    }

    [Theory]
    [InlineData(960, 640, "ret", 720)]
    [InlineData(480, 320, "sd", 720)]
    [InlineData(1024, 768, "ret", 426)]
    public void ReferenceAtlasAndFontFollowTheScreen(int width, int height, string copy, int rootHeight)
    {
        // Screen size is the only input. The rows pair 960×640 and 1024×768 with the "ret" copies
        // and 480×320 with "sd", each with its expected root height.
        Screen.width = width;
        Screen.height = height;
        // Registers both the sd and ret copies under the resource paths the setup loads by name,
        // so whichever copy is chosen can be found.
        foreach (string name in new[] { "sd", "ret" })
        {
            GameObject atlas = Engine.Asset("atlas_" + name);
            atlas.AddComponent<UIAtlas>();
            Engine.AddResource("nguiatlases/atlas_" + name, atlas);
            GameObject font = Engine.Asset("font_" + name);
            font.AddComponent<UIFont>();
            Engine.AddResource("nguifonts/Fonts/font_" + name, font);
        }
        UIAtlas atlasRef = Engine.Asset("atlasRef").AddComponent<UIAtlas>();
        UIFont fontRef = Engine.Asset("fontRef").AddComponent<UIFont>();
        GameObject root = new GameObject("UI Root");
        // The root stays inactive until every field is set, so the height manager and the
        // resolution setup start with a complete configuration.
        root.SetActive(false);
        root.AddComponent<UIRoot>();
        root.AddComponent<GUIRootHeightManager>().atlasRef = atlasRef;
        NGUIResolutionSetup setup = root.AddComponent<NGUIResolutionSetup>();
        setup.usedAtlasses = new[] { atlasRef };
        setup.usedFonts = new[] { fontRef };
        setup.sdAtlasses = setup.hdretAtlasses = new[] { "atlas_sd" };
        setup.retinaAtlasses = new[] { "atlas_ret" };
        setup.sdFonts = setup.udFonts = new[] { "font_sd" };
        setup.retFonts = new[] { "font_ret" };
        root.SetActive(true);
        // A single frame is enough for the reference atlas and font to point at their
        // replacements.
        Engine.Step(1f / 30f);

        Assert.Equal("atlas_" + copy, atlasRef.replacement.name);
        Assert.Equal("font_" + copy, fontRef.replacement.name);
        Assert.Equal(rootHeight, root.GetComponent<UIRoot>().manualHeight);
    }
}
