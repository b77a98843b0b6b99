/*
 * Drives the player, the camera and the attached visuals in the Classic scene through device tilt.
 * SteeringScene loads the scene with waves and pick-ups replaced by empty assets, sets the tilt to
 * the regular rest pose and returns the player. The tests then run Countdown, because the player
 * is held still until the game starts, and steer through Tilt or Input.acceleration. Positions are
 * checked against the walls of the scaled arena, and angles are read through Facing.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The Classic scene with no dots or pick-ups (steering alone), the device held in the regular
/// grip's rest pose. Regular-grip speed: 40 x (1 + sensitivity) x 0.92 x tilt x 0.5 units/s.
/// </summary>
static class SteeringScene
{
    /// <summary>
    /// arenaScale multiplies the boundary's scale after loading; prefabs runs after the Classic
    /// prefabs are registered and before the level loads, so it can change them.
    /// </summary>
    public static PlayerControl Load(float arenaScale = 1f, System.Action prefabs = null)
    {
        ClassicScene.Register();
        ClassicScene.WaveSpawnerPrefab = Engine.Asset("NoWaves");
        ClassicScene.PickUpMonitorPrefab = Engine.Asset("NoPickUps");
        if (prefabs != null) prefabs();
        Application.LoadLevel("Classic");
        // At scale 2 the arena is 32 x 20, which puts the side walls at x = ±16 and the top and
        // bottom at y = ±10.
        GameObject.FindGameObjectWithTag("worldBounds").transform.localScale *= arenaScale;
        Tilt(0f, 0f);
        return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
    }

    /// <summary>Tilts the device away from the regular rest pose: +x steers right, +y up.</summary>
    public static void Tilt(float x, float y)
    {
        // At x = y = 0 this is the regular grip's rest pose, (0, -0.63, -0.92).
        Input.acceleration = new Vector3(x, -0.63f + y, -0.92f);
    }

    public static void Countdown()
    {
        // 100 frames of 1/30 s, about 3.3 s of countdown.
        for (int i = 0; i < 100; i++) Engine.Step(1f / 30f);
        Assert.True(GameFlowControl.GameHasStarted);
    }

    public static float Facing(Transform t)
    {
        // The angle of the transform's local x axis in the xy plane, in degrees: 0 faces right and
        // 90 faces up.
        return Mathf.Atan2((t.rotation * Vector3.right).y, (t.rotation * Vector3.right).x) * Mathf.Rad2Deg;
    }
}

public class SteeringTests : GameTest
{
    [Fact]
    public void TiltSteersThePlayerToTheWallWithTheCameraFollowing()
    {
        PlayerControl player = SteeringScene.Load(2f);
        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        cam.AddComponent<CameraSetup>();
        cam.AddComponent<CameraFollowPlayer>().innerBounds = new Rect(0f, 0f, 4f, 3f);
        SteeringScene.Tilt(0.2f, 0f);
        Run(2f);
        // The tilt is already set, yet the player stays at the origin until the countdown ends.
        Assert.Equal(Vector3.zero, player.transform.position); // held through the countdown
        SteeringScene.Countdown();
        Vector3 start = player.transform.position;

        Run(0.5f);
        // 40 x 1.5 x 0.92 x 0.2 x 0.5 = 5.52 units/s at the default sensitivity of 0.5, so the
        // player covers 2.76 units in 0.5 s.
        Assert.Equal(5.52f * 0.5f, player.transform.position.x - start.x, 1);
        Assert.Equal(0f, player.transform.position.y, 3);
        Assert.Equal(0f, SteeringScene.Facing(player.transform), 1);
        Assert.True(cam.transform.position.x > 0f);

        Run(4f);
        // The player stops at 16 - 0.5, the wall minus the player's radius.
        Assert.Equal(new Vector3(15.5f, 0f, 0f), player.transform.position); // 16 - radius
        // With orthographic size 5 and aspect 1.5, the camera's half-width is 7.5, so it halts at
        // 8.5 with its view edge on the wall.
        Assert.Equal(16f - 5f * 1.5f, cam.transform.position.x, 2);             // view edge on the wall
        Assert.Equal(0f, cam.transform.position.y, 3);
    }

    [Theory]
    [InlineData("regular", 0f, -0.63f, -0.92f)]
    [InlineData("topdown", 0f, -0.05f, -1.12f)]
    [InlineData("custom", -0.1f, -0.3f, -0.95f)]
    public void EachGripHoldsStillAtItsOwnRestPose(string grip, float x, float y, float z)
    {
        PlayerPrefs.SetString("positionPreference", grip);
        // what CalibrationSetButton saves for a device resting at (x, y, z)
        PlayerPrefs.SetFloat("customX", y);
        PlayerPrefs.SetFloat("customY", -x);
        PlayerPrefs.SetFloat("customZ", -z);
        PlayerControl player = SteeringScene.Load();
        // Set after Load, because Load resets the tilt to the regular rest pose.
        Input.acceleration = new Vector3(x, y, z);
        SteeringScene.Countdown();
        Run(1f);
        Assert.True(player.transform.position.magnitude < 1e-3f);

        // Adding 0.1 on x must move the player more than one unit to the right within half a
        // second in every grip.
        Input.acceleration = new Vector3(x + 0.1f, y, z);
        Run(0.5f);
        Assert.True(player.transform.position.x > 1f);
    }

    [Fact]
    public void ChoosingAnotherGripRecalibratesTheRunningPlayer()
    {
        PlayerControl player = SteeringScene.Load();
        SteeringScene.Countdown();
        // Under the regular grip this pose is away from rest, so the player drifts.
        Input.acceleration = new Vector3(0f, -0.05f, -1.12f); // the top-down rest pose
        Run(0.5f);
        Vector3 drifted = player.transform.position;
        Assert.True(drifted.magnitude > 1f);

        // Switching to top-down makes the current pose the rest pose, and the player stops moving.
        new GameObject("topDown").AddComponent<AssumePositionTopDownButton>().SendMessage("OnClick");
        Run(1f);
        Assert.True((player.transform.position - drifted).magnitude < 1e-3f);
    }

    [Theory]
    [InlineData(0.005f, true, 0f)]
    [InlineData(0.1f, false, 90f)]
    public void ThePlayerTurnsTowardItsMovementOutsideTheDeadZone(float tilt, bool inDeadZone, float facing)
    {
        PlayerControl player = SteeringScene.Load();
        SteeringScene.Countdown();
        // Both tilts move the player up; only the larger one, which lies outside the dead zone,
        // turns the player to face up (90°).
        SteeringScene.Tilt(0f, tilt);
        Run(1f);
        Assert.True(player.transform.position.y > 0f);
        Assert.Equal(inDeadZone, player.isInDeadZone);
        Assert.Equal(facing, SteeringScene.Facing(player.transform), 0);
    }

    [Fact]
    public void ThePlayerCrouchesWhileTheScreenIsTouched()
    {
        PlayerControl player = SteeringScene.Load();
        SteeringScene.Countdown();
        // Lifting the finger again ends the crouch within 0.1 s.
        Input.touchCount = 1;
        Run(0.1f);
        Assert.True(player.Crouched);
        Input.touchCount = 0;
        Run(0.1f);
        Assert.False(player.Crouched);
    }

    [Theory]
    [InlineData(960, 640, 5f)]
    [InlineData(1136, 640, 3.2f * 1.5f / (1136f / 640f))]
    public void CameraSetupNarrowsTheViewOnWideScreens(int width, int height, float size)
    {
        // An aspect of 960/640 = 1.5 keeps size 5; at 1136/640 = 1.775 the size becomes 3.2 x 1.5
        // / 1.775, about 2.70.
        Screen.width = width;
        Screen.height = height;
        SteeringScene.Load();
        GameObject.FindGameObjectWithTag("MainCamera").AddComponent<CameraSetup>();
        Assert.Equal(size, Camera.main.orthographicSize, 3);
    }

    [Theory]
    [InlineData(false, 5f)]
    [InlineData(true, 0f)]
    public void TheCameraFollowsOnlyOutsideItsInnerRectAndStaysInTheBoundary(bool lockY, float endY)
    {
        PlayerControl player = SteeringScene.Load(2f); // arena 32 x 20, view 15 x 10
        CameraFollowPlayer follow = GameObject.FindGameObjectWithTag("MainCamera").AddComponent<CameraFollowPlayer>();
        // With a 6 x 4 inner rect, the camera holds still while the player's right edge, x +
        // radius, stays below 3.
        follow.innerBounds = new Rect(0f, 0f, 6f, 4f);
        follow.lockY = lockY;
        SteeringScene.Countdown();
        // Tilt 0.03 gives 40 x 1.5 x 0.92 x 0.03 x 0.5, about 0.83 units/s, so the approach to x =
        // 3 is made in many small frames.
        SteeringScene.Tilt(0.03f, 0f);
        // The lowest camera x or y seen so far; ending at 0 shows the camera never moved left or
        // down, away from the player.
        float least = 0f;
        while (player.transform.position.x < 3f) // to the inner rect's right edge, slowly
        {
            Engine.Step(1f / 30f);
            Vector3 at = follow.transform.position;
            least = Mathf.Min(least, Mathf.Min(at.x, at.y));
            if (player.transform.position.x + player.playerRadius < 3f) Assert.Equal(Vector3.zero, at);
        }
        Assert.Equal(0f, least); // never pulled away from the player
        Assert.True(follow.transform.position.x > 0f);

        SteeringScene.Tilt(0.1f, 0.1f);
        Run(6f);
        // The corner: 16 - 0.5 and 10 - 0.5.
        Assert.Equal(new Vector3(15.5f, 9.5f, 0f), player.transform.position);
        // Half-views of 7.5 and 5 stop the camera at x = 8.5 and, when y is free, at y = 5; lockY
        // keeps y at 0.
        Assert.Equal(16f - 7.5f, follow.transform.position.x, 2);
        Assert.Equal(endY, follow.transform.position.y, 2);
    }

    [Theory]
    [InlineData(2f, 40f)]   // turning left
    [InlineData(0f, 0f)]    // straight on
    public void TheModelBanksIntoTurns(float turnRate, float bank)
    {
        // Scale 4 keeps the walls out of reach during the two seconds of turning.
        PlayerControl player = SteeringScene.Load(4f);
        GameObject model = Child(player.gameObject, "model");
        PlayerBankingControl banking = model.AddComponent<PlayerBankingControl>();
        player.gameObject.AddComponent<PlayerAnimControl>().animator = model.AddComponent<Animator>();
        SteeringScene.Countdown();
        for (int i = 0; i < 60; i++)
        {
            // The tilt direction turns by turnRate radians per second, which is 4 rad over the 60
            // frames at a rate of 2, a steady left turn; at 0 it keeps pointing right.
            float a = i / 30f * turnRate;
            SteeringScene.Tilt(0.1f * Mathf.Cos(a), 0.1f * Mathf.Sin(a));
            Engine.Step(1f / 30f);
        }
        Vector3 up = banking.transform.localRotation * Vector3.up;
        // The bank is the model's up vector, rotated about x and measured from +y toward +z.
        Assert.Equal(bank, Mathf.Atan2(up.z, up.y) * Mathf.Rad2Deg, 0);
    }

    [Fact]
    public void ShadowReticleAndCostumeFollowThePlayer()
    {
        // The reticle prefab gets its LastHeadingSetter before the level loads, so the reticle
        // that appears on a crash carries it.
        PlayerControl player = SteeringScene.Load(1f, () => ClassicScene.ReticlePrefab.AddComponent<LastHeadingSetter>());
        PlayerShadow shadow = new GameObject("shadow").AddComponent<PlayerShadow>();
        shadow.player = player.gameObject;
        shadow.offset = new Vector3(0.2f, -0.2f, 1f);
        GameObject costume = new GameObject("costume");
        costume.AddComponent<Animation>();
        costume.AddComponent<tk2dSpriteAnimator>();
        costume.AddComponent<DotCostumeAnimController>();
        costume.AddComponent<DotCostumeFrameAdaptor>();
        SteeringScene.Countdown();

        SteeringScene.Tilt(0.2f, 0f); // 11 units/s of the costume's 20
        Run(0.5f);
        // The shadow copies the player's rotation and keeps its offset in world space.
        Assert.Equal(player.transform.position + shadow.offset, shadow.transform.position);
        Assert.Equal(player.transform.rotation, shadow.transform.rotation);
        Assert.Equal(player.transform.position, costume.transform.position);
        // Moving right gives the East state, frame 4 of the sprite animation and the matching E
        // clip.
        Assert.Equal(DotCostumeState.East, costume.GetComponent<DotCostumeStateMachine>().currentState);
        Assert.Equal(4, costume.GetComponent<tk2dSpriteAnimator>().CurrentFrame);
        Assert.True(costume.GetComponent<Animation>().IsPlaying("wpn_BrilliantDisguise_E"));

        // Crashing brings the tilt reticle, which turns the crashing player toward the tilt.
        SteeringScene.Tilt(0f, 0.2f);
        // The tilt points up before the crash; after 2 s the reticle points at 90°, the player's
        // last heading is up, and the player has moved above y = 2.
        player.CrashAndBurn();
        Run(2f);
        ReticleTiltControl reticle = AwardScene.Find<ReticleTiltControl>();
        Assert.Equal(90f, reticle.angle, 1);
        Assert.Equal(90f, SteeringScene.Facing(reticle.transform), 0);
        Assert.True((player.lastHeading - Vector3.up).magnitude < 1e-3f);
        Assert.True(player.transform.position.y > 2f);
    }
}
