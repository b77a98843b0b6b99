/*
 * Exercises the settings screens end to end: each test registers a screen prefab through
 * ScreenKit, opens it with ScreenManager, steps one frame, then drives its sliders and buttons.
 * Persistence is checked by calling Engine.Reset and reopening, so the sensitivity prefab is built
 * again after each reset before OpenSensitivity is called. Steering strength is measured as the
 * distance travelled over a fixed time, so a saved sensitivity shows up as the ratio of two Travel
 * results.
 */
using Fabric;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    /// <summary>The sensitivity screen prefab: a slider with its set and default buttons.</summary>
    static void SensitivityScreen()
    {
        GameObject prefab = ScreenKit.Screen("UI_SensitivityScreen");
        UISlider slider = ScreenKit.Child<UISlider>(prefab, "slider");
        // The setter sits on the slider's own object rather than on the prefab root; the tests
        // read the slider right after opening to see the stored sensitivity.
        slider.gameObject.AddComponent<SensitivitySetter>();
        ScreenKit.Child<SetSensitivityButton>(prefab, "set").slider = slider;
        ScreenKit.Child<UseDefaultSensitivityButton>(prefab, "default").slider = slider;
    }

    static GameObject OpenSensitivity()
    {
        GameObject screen = ScreenManager.instance.AddScreen("UI_SensitivityScreen");
        // One frame lets the new screen's components run before any test reads its slider.
        Engine.Step(1f / 30f);
        return screen;
    }

    /// <summary>A player in a wide arena, tilted one way.</summary>
    static Transform SteeringPlayer()
    {
        GameObject bounds = new GameObject("worldBounds");
        bounds.tag = "worldBounds";
        // A 1000 x 1000 boundary keeps the player far from any wall, so Travel measures free
        // movement only.
        bounds.transform.localScale = new Vector3(1000, 1000, 1);
        bounds.AddComponent<WorldBoundary>();
        // A fixed off-centre tilt gives the player a steady drift whose length depends on the
        // sensitivity.
        Input.acceleration = new Vector3(0.2f, 0.3f, -0.9f);
        return new GameObject("player").AddComponent<PlayerControl>().transform;
    }

    static float Travel(Transform player, float seconds)
    {
        Vector3 from = player.position;
        Run(seconds);
        // Straight-line distance between the start and end points, so any change of direction
        // during the run is not counted.
        return (player.position - from).magnitude;
    }

    /// <summary>A slider drag: NGUI's slider takes the value and sends it to its event receiver.</summary>
    static void Drag(UISlider slider, float value, MonoBehaviour receiver, string function)
    {
        slider.sliderValue = value;
        // Passes the value as the slider holds it after the set, not the raw argument.
        receiver.SendMessage(function, slider.sliderValue);
    }

    [Fact]
    public void SetSensitivityStrengthensSteeringAndLasts()
    {
        SensitivityScreen();
        Transform player = SteeringPlayer();
        Engine.Step(1f / 30f);
        // Baseline distance at the default sensitivity of 0.5.
        float before = Travel(player, 0.5f);

        GameObject screen = OpenSensitivity();
        UISlider slider = screen.GetComponentInChildren<UISlider>();
        Assert.Equal(0.5f, slider.sliderValue);
        slider.sliderValue = 1f;
        ScreenKit.Click(screen.GetComponentInChildren<SetSensitivityButton>());
        Assert.True(screen.GetComponent<GameScreen>().IsExiting);
        // Speed scales with 1 + sensitivity, so going from 0.5 to 1 gives (1 + 1) / (1 + 0.5) = 2
        // / 1.5, about 1.333 times the distance, checked to three places.
        Assert.Equal(2f / 1.5f, Travel(player, 0.5f) / before, 3);

        // After a reset, the screen must open on the saved value of 1.
        Engine.Reset();
        SensitivityScreen();
        Assert.Equal(1f, OpenSensitivity().GetComponentInChildren<UISlider>().sliderValue);
    }

    [Fact]
    public void DefaultButtonMovesTheSliderButSavesNothingAndGrantsItsAward()
    {
        ScreenKit.SignIn();
        SensitivityScreen();
        // Stores 0.9 first, so the default button has a value to move away from.
        TiltSensitivitySetting.SetTiltSetting(0.9f);
        GameObject screen = OpenSensitivity();
        ScreenKit.Click(screen.GetComponentInChildren<UseDefaultSensitivityButton>());
        Assert.Equal(0.5f, screen.GetComponentInChildren<UISlider>().sliderValue);
        Assert.True(ScreenKit.Unlocked(SocialGamingManager.AWARD_BACK_TO_NORMAL));
        // The screen is closed without pressing set, and the Run lets its exit finish; reopening
        // on 0.9 shows that the default was never saved.
        ScreenManager.instance.PopScreen();
        Run(1f);
        Assert.Equal(0.9f, OpenSensitivity().GetComponentInChildren<UISlider>().sliderValue);
    }

    [Fact]
    public void VolumeSlidersSetAndKeepTheVolumes()
    {
        GameObject prefab = ScreenKit.Screen("UI_VolumeScreen");
        AudioVolumeSetup setup = prefab.AddComponent<AudioVolumeSetup>();
        setup.sfxSlider = ScreenKit.Child<UISlider>(prefab, "sfx");
        setup.musicSlider = ScreenKit.Child<UISlider>(prefab, "music");
        // Zeroing the prefab's sliders means the readings of 1 below show that opening the screen
        // loaded the volumes, rather than the prefab already holding them.
        setup.sfxSlider.sliderValue = setup.musicSlider.sliderValue = 0f;

        setup = ScreenManager.instance.AddScreen("UI_VolumeScreen").GetComponent<AudioVolumeSetup>();
        Engine.Step(1f / 30f);
        Assert.Equal(1f, setup.sfxSlider.sliderValue);
        Assert.Equal(1f, setup.musicSlider.sliderValue);
        Drag(setup.sfxSlider, 0.3f, setup, "SFXVolumeChanged");
        Drag(setup.musicSlider, 0.4f, setup, "MusicVolumeChanged");
        // The sfx slider also sets NGUI's own sound volume, and a slider sound event is posted.
        Assert.Equal(0.3f, NGUITools.soundVolume);
        Assert.Contains(EventManager.Instance.postedEvents, e => e.eventName == "ui/slider");

        Engine.Reset();
        // After the reset, VolumeSetter alone reapplies the saved volumes on its first frame.
        new GameObject("audio").AddComponent<VolumeSetter>();
        Engine.Step(1f / 30f);
        Assert.Equal(0.3f, NGUITools.soundVolume);
        Assert.Equal(0.3f, (float)EventManager.Instance.postedEvents.Find(e => e.eventName == "sfx_set_volume").parameter);
        // Music is sent scaled: 0.4 x 0.65 = 0.26.
        Assert.Equal(0.4f * 0.65f, (float)EventManager.Instance.postedEvents.Find(e => e.eventName == "music/set_volume").parameter, 4);
    }
}
