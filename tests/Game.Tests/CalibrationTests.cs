/*
 * Drives the menu scenes and bare player objects with a set accelerometer value to check grip
 * calibration: saving a custom rest pose, the grip buttons, how the grip screen shows the saved
 * choice, and the calibration player's delayed start. RegularRest and TopDownRest are tilts the
 * matching grip treats as neutral, so a player recalibrated to that grip and held at that tilt
 * should stay at the origin.
 */
using UnityEngine;
using Xunit;

public class CalibrationTests : GameTest
{
    // The device tilt at which a grip's calibration reads "no steering".
    static readonly Vector3 RegularRest = new Vector3(0f, -0.63f, -0.92f);
    static readonly Vector3 TopDownRest = new Vector3(0f, -0.05f, -1.12f);

    [Fact]
    public void CustomGripSavesTheDeviceTiltAsRestPose_ThenStartLoadsTheChosenLevel()
    {
        MenuScenes.Register();
        PlayerPrefs.SetInt("tutcomplete", 1);
        Application.LoadLevel("MainMenu");
        Run(0.1f);
        MenuScenes.ClassicJewel.SendMessage("OnClick");
        Run(0.6f);
        // With no saved preference, the grip screen checks "regular" and leaves "custom"
        // unchecked.
        Assert.True(MenuScenes.Find("regular").GetComponent<UICheckbox>().isChecked);
        Assert.False(MenuScenes.Find("custom").GetComponent<UICheckbox>().isChecked);

        MenuScenes.Click("custom");
        Run(0.4f);
        Assert.NotNull(MenuScenes.Find("UI_CustomCalibrationScreen(Clone)"));
        // The calibration player only becomes active about a second after its screen appears.
        Run(1.1f);
        GameObject player = MenuScenes.Find("calibrationPlayer(Clone)");
        Assert.True(player.GetComponent<PlayerControlForCalibration>().enabled);

        // Held at a new tilt, the regular rest pose steers the player away; Set makes this tilt rest.
        Vector3 tilt = new Vector3(0.2f, -0.3f, -0.9f);
        Input.acceleration = tilt;
        Run(0.2f);
        Assert.NotEqual(Vector3.zero, player.transform.position);
        MenuScenes.Click("CalibrationSetButton");
        // The rest pose is stored with axes swapped and signs changed: tilt (0.2, −0.3, −0.9) is
        // saved as customX −0.3, customY −0.2, customZ 0.9.
        Assert.Equal(new Vector3(tilt.y, -tilt.x, -tilt.z), new Vector3(PlayerPrefs.GetFloat("customX"), PlayerPrefs.GetFloat("customY"), PlayerPrefs.GetFloat("customZ")));
        // Set also recentres the player at once, and the player then stays within 1e-3 of the
        // origin.
        Assert.Equal(Vector3.zero, player.transform.position);
        Run(0.5f);
        Assert.True(player.transform.position.magnitude < 1e-3f);

        ScreenManager.instance.PopScreen();
        // Closing the calibration screen deactivates its player.
        Assert.False(player.activeSelf);
        Run(1.1f);
        MenuScenes.Click("AssumePositionStartButton");
        Run(0.5f);
        Assert.Equal("Classic", Application.loadedLevelName);
        // Start saves "custom" as the grip preference and logs a calibration event before loading
        // Classic.
        Assert.Equal("custom", PlayerPrefs.GetString("positionPreference"));
        Assert.Contains(FlurryAndroid.loggedEvents, e => e.eventName == "calibration_custom");
    }

    [Theory]
    [InlineData(typeof(AssumePositionTopDownButton), "topdown", "regular")]
    [InlineData(typeof(AssumePositionRegularButton), "regular", "topdown")]
    public void GripButtonRecalibratesTheGameAndCalibrationPlayers(System.Type button, string grip, string before)
    {
        PlayerPrefs.SetString("positionPreference", before);
        foreach (string tag in new[] { "worldBounds", "worldBoundsCalibration" })
        {
            GameObject bounds = new GameObject(tag);
            bounds.tag = tag;
            bounds.transform.localScale = new Vector3(20f, 12f, 1f);
            bounds.AddComponent<WorldBoundary>();
        }
        Transform game = new GameObject("player").AddComponent<PlayerControl>().transform;
        Transform calibration = new GameObject("calibrationPlayer").AddComponent<PlayerControlForCalibration>().transform;
        // The tilt is the rest pose of the grip the button selects, so under the earlier grip both
        // players drift away from the origin first.
        Input.acceleration = grip == "regular" ? RegularRest : TopDownRest;
        Run(0.2f);
        Assert.NotEqual(Vector3.zero, game.position);
        Assert.NotEqual(Vector3.zero, calibration.position);

        // Both players are reset so that the final checks measure only the movement after the
        // click.
        game.position = calibration.position = Vector3.zero;
        new GameObject("button").AddComponent(button).SendMessage("OnClick");
        Run(0.5f);

        Assert.Equal(grip, PlayerPrefs.GetString("positionPreference"));
        Assert.True(game.position.magnitude < 1e-3f);
        Assert.True(calibration.position.magnitude < 1e-3f);
    }

    [Theory]
    [InlineData(null, "regular", -4f)]
    [InlineData("topdown", "topdown", 0f)]
    [InlineData("custom", "custom", 4f)]
    public void GripScreenShowsTheSavedChoice(string saved, string checkedBox, float arrowX)
    {
        MenuScenes.Register();
        // The null case saves nothing, and the screen then shows "regular" with the arrow at x −4.
        if (saved != null) PlayerPrefs.SetString("positionPreference", saved);
        ScreenManager.instance.AddScreen("UI_AssumeThePosition");
        Run(0.6f);

        foreach (string box in new[] { "regular", "topdown", "custom" })
        {
            Assert.Equal(box == checkedBox, MenuScenes.Find(box).GetComponent<UICheckbox>().isChecked);
        }
        Assert.Equal(arrowX, MenuScenes.Find("arrow").transform.localPosition.x, 3);
    }

    [Fact]
    public void CalibrationPlayerWakesAfterOneRealSecondAndSteers_EvenWithTimeStopped()
    {
        MenuScenes.Register();
        // The game clock is stopped, yet the player still wakes: it is disabled at 0.9 s, enabled
        // by 1.4 s and already steering.
        Time.timeScale = 0f;
        ScreenManager.instance.AddScreen("UI_CustomCalibrationScreen");
        Input.acceleration = TopDownRest;
        Run(0.9f);
        GameObject player = MenuScenes.Find("calibrationPlayer(Clone)");
        Assert.False(player.GetComponent<PlayerControlForCalibration>().enabled);
        Run(0.5f);
        Assert.True(player.GetComponent<PlayerControlForCalibration>().enabled);
        Assert.NotEqual(Vector3.zero, player.transform.position);
    }
}
