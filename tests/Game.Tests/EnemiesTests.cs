/*
 * Tests enemy dots in the Classic scene: spawning, contact with the player, kills and scoring,
 * wall bounces, custom behaviours chosen by name, and the spawners and hazards that fire dots.
 * EnemiesScene.Load comes first in most tests. It registers the scene, turns off random waves and
 * pick-ups, adds two disabled behaviours to the dot prefab, fixes difficulty at 1, runs past the
 * start, then disables the player and puts it at the origin. Dot spawns one dot and steps a frame.
 * Dots and Score read back the collision resolver's enemy list and the score keeper. The static
 * Crashed flag is cleared on each Load and set by the "PlayerCrashedAndBurned" message.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The Classic scene for the enemy rules: no random waves or pick-ups, difficulty 1, and once
/// play has begun the player is held still at the centre.
/// </summary>
static class EnemiesScene
{
    /// <summary>
    /// Static, so it is not tied to one scene. Load clears it before subscribing, so each test
    /// starts with no crash recorded.
    /// </summary>
    public static bool Crashed;

    public static PlayerControl Load()
    {
        ClassicScene.Register();
        // The follow-path and move-to-point behaviours are added to the dot prefab disabled, so
        // spawned dots carry them for tests that switch to them by name.
        ClassicScene.DotPrefab.AddComponent<EnemyFollowPath>().enabled = false;
        ClassicScene.DotPrefab.AddComponent<EnemyMoveToPoint>().enabled = false;
        ClassicScene.WaveSpawnerPrefab.GetComponent<DotSpawner>().enabled = false;
        ClassicScene.PickUpMonitorPrefab.GetComponent<PickUpManager>().enabled = false;
        DifficultyCurveHandler.currentDifficulty = 1;
        Application.LoadLevel("Classic");
        Crashed = false;
        Messenger.AddListener("PlayerCrashedAndBurned", () => Crashed = true);
        // 97 frames of 1/30 s, about 3.23 s, let the scene get going before the player is found,
        // disabled and placed at the origin.
        for (int i = 0; i < 97; i++) Engine.Step(1f / 30f);
        PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        player.enabled = false;
        player.transform.position = Vector3.zero;
        return player;
    }

    public static EnemyDotAI Dot(float x, float y)
    {
        // Dots come from the factory, not Instantiate. One frame is stepped after spawning so the
        // dot has run before the caller acts on it.
        EnemyDotAI dot = EnemyDotAI.CreateEnemyDot(new Vector3(x, y, 0f)).GetComponent<EnemyDotAI>();
        Engine.Step(1f / 30f);
        return dot;
    }

    public static int Score { get { return GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>().score; } }

    public static List<EnemyDotAI> Dots()
    {
        List<EnemyDotAI> dots = new List<EnemyDotAI>();
        // Order follows the resolver's list, which the tests index in spawn order.
        foreach (GameObject go in CollisionResolver.Instance.allEnemies) dots.Add(go.GetComponent<EnemyDotAI>());
        return dots;
    }
}

public class EnemiesTests : GameTest
{
    /// <summary>
    /// Short names for the three states the assertions compare against; DefaultState is the chase.
    /// </summary>
    const EnemyDotCommon.State Inactive = EnemyDotCommon.State.Inactive, Chasing = EnemyDotCommon.State.DefaultState, Custom = EnemyDotCommon.State.CustomBehavior;

    [Fact]
    public void WaveDotsBounceInThenChaseAndCrashThePlayer()
    {
        ClassicScene.Register();
        Application.LoadLevel("Classic");
        bool crashed = false;
        Messenger.AddListener("PlayerCrashedAndBurned", () => crashed = true);
        // This test skips Load, so waves, pick-ups and the countdown run as in play. After 4.2 s
        // the first two dots are still inactive and only partly scaled in.
        Run(4.2f);

        List<EnemyDotAI> dots = EnemiesScene.Dots();
        Assert.Equal(2, dots.Count);
        Assert.Equal(Inactive, dots[0].state);
        Assert.InRange(dots[0].transform.localScale.x, 0.01f, 0.9f);

        // Steps up to 900 frames (30 s), stopping at the first crash. The crash must also clear
        // every dot and leave the score at 0.
        for (int i = 0; i < 30 * 30 && !crashed; i++) Engine.Step(1f / 30f);
        Assert.True(crashed);
        Assert.Empty(CollisionResolver.Instance.allEnemies);
        Assert.Equal(0, EnemiesScene.Score);
    }

    [Theory]
    [InlineData("live", 2.2f, true)]
    [InlineData("appearing", 1.5f, false)]
    [InlineData("skipped", 2.2f, false)]
    [InlineData("captured", 2.2f, false)]
    [InlineData("invincible", 2.2f, false)]
    public void OnlyALiveDotTouchingAKillablePlayerCrashesIt(string dotCase, float seconds, bool crashes)
    {
        // The dot spawns half a unit from the frozen player. "appearing" runs only 1.5 s, before
        // the dot can hurt. The other rows run 2.2 s: there a plain dot crashes the player, but a
        // dot skipping collision resolution, a captured dot, or an invincible player does not.
        PlayerControl player = EnemiesScene.Load();
        EnemyDotAI dot = EnemiesScene.Dot(0.5f, 0f);
        if (dotCase == "skipped") dot.skipCollisionResolution = true;
        if (dotCase == "captured") dot.ChangeToState("CapturedEnemy");
        if (dotCase == "invincible") player.playerState = PlayerState.Invincible;
        Run(seconds);
        Assert.Equal(crashes, EnemiesScene.Crashed);
    }

    [Fact]
    public void AWeaponKillShowsTheDeathEffectPoolsTheDotAndScoresItOnce()
    {
        EnemiesScene.Load();
        EnemyDotAI dot = EnemiesScene.Dot(3f, 2f);
        List<EnemyDotAI> removed = new List<EnemyDotAI>();
        Messenger<EnemyDotAI>.AddListener("enemyDot_removed_from_arena", removed.Add);
        GameObject nuke = ClassicScene.NukePickUpPrefab.GetComponent<NukePickUp>().nukeExplosionPrefab;
        // The nuke explosion prefab is taken from the pick-up's field and placed one unit from the
        // dot at (3, 2).
        Object.Instantiate(nuke, new Vector3(2f, 2f, 0f), Quaternion.identity);
        Engine.Step(1f / 30f);

        // One frame later the removal message has fired once for this dot, the dot is pooled, a
        // death effect stands at the dot's x, and one point is scored.
        Assert.Equal(new[] { dot }, removed);
        Assert.True(ObjectPool.instance.ObjectAlreadyPooled(dot.gameObject));
        GameObject death = AwardScene.Find<DotDeathAnim>().gameObject;
        Assert.Equal(3f, death.transform.position.x, 3);
        Assert.Equal(1, EnemiesScene.Score);

        // Killing the already pooled dot again and then clearing a fresh dot add one more removal
        // in total and no score, so the first dot is counted only once.
        CollisionResolver.Instance.KillEnemy(dot);
        EnemiesScene.Dot(-3f, 2f);
        CollisionResolver.Instance.ClearAllEnemies();
        Assert.Equal(2, removed.Count);
        Assert.Equal(1, EnemiesScene.Score);
    }

    [Fact]
    public void ADotChasesAtItsDifficultysSpeedAndBouncesOffTheWall()
    {
        EnemiesScene.Load();
        // Difficulty is raised after Load, so the chase speed checked below uses 10: (3 + 0.1 ×
        // 10) / 30 ≈ 0.1333 units per 1/30 s frame.
        DifficultyCurveHandler.currentDifficulty = 10;
        EnemyDotAI dot = EnemiesScene.Dot(6.9f, 0f);
        // Starting at x = 6.9 and heading right, the dot reaches the wall, which the check pins at
        // x = 7, and turns back.
        dot.direction = Vector3.right;
        Run(2f);
        Assert.Equal(Chasing, dot.state);
        Assert.Equal(7f, dot.transform.position.x, 3);
        Assert.True(dot.direction.x < 0f);

        Vector3 before = dot.transform.position;
        Engine.Step(1f / 30f);
        Assert.Equal((3f + 0.1f * 10) / 30f, (dot.transform.position - before).magnitude, 3);
    }

    [Theory]
    [InlineData("TurretShotEnemy")]
    [InlineData("EnemyMoveToPoint")]
    [InlineData("EnemyFollowPath")]
    [InlineData("PhysicsDotBehavior")]
    public void ABehaviourChosenByNameEndsBackInALiveChase(string behaviour)
    {
        EnemiesScene.Load();
        EnemyDotAI dot = EnemiesScene.Dot(-5f, 3f);
        // 2.1 s lets the dot leave its entry state first. Its position then seeds the move and
        // path behaviours, so each starts where the dot stands.
        Run(2.1f);
        Vector3 at = dot.transform.position;
        // Every custom behaviour is configured up front, because the theory row decides which one
        // ChangeToState turns on. Each is set to finish well inside the 2 s run.
        TurretShotEnemy shot = dot.GetComponent<TurretShotEnemy>();
        shot.timeOut = 0.5f;
        shot.direction = Vector3.down;
        EnemyMoveToPoint move = dot.GetComponent<EnemyMoveToPoint>();
        move.startingPoint = at;
        move.targetPoint = new Vector3(-5f, -3f, 0f);
        move.timeToPoint = 0.5f;
        move.waitTimeAtPoint = 0.3f;
        EnemyFollowPath path = dot.GetComponent<EnemyFollowPath>();
        path.path = new[] { at, new Vector3(-4f, -3f, 0f), new Vector3(-3f, 3f, 0f) };
        path.followTime = 0.5f;
        dot.GetComponent<PhysicsDotBehavior>().SetInitialForce(new Vector3(10f, 0f, 0f));

        // ChangeToState takes the component's type name. The state becomes CustomBehavior and that
        // component is enabled. After it finishes, it is disabled again and the dot is back to
        // chasing.
        dot.ChangeToState(behaviour);
        Assert.Equal(Custom, dot.state);
        Assert.True(((Behaviour)dot.GetComponent(behaviour)).enabled);
        Run(2f);
        Assert.False(((Behaviour)dot.GetComponent(behaviour)).enabled);
        Assert.Equal(Chasing, dot.state);

        // Moving the dot beside the player shows the resumed chase can crash it again, not just
        // report the state.
        dot.transform.position = new Vector3(0.5f, 0f, 0f);
        Engine.Step(1f / 30f);
        Assert.True(EnemiesScene.Crashed);
    }

    [Fact]
    public void ACatapultedDotSplatsOnTheWallAsAKill()
    {
        EnemiesScene.Load();
        EnemyDotAI dot = EnemiesScene.Dot(-5f, 0f);
        CatapultedEnemy thrown = dot.GetComponent<CatapultedEnemy>();
        // The force source is one unit right of the dot and inside the 3 unit radius. Within 0.5 s
        // the throw ends with the dot pooled and scored as a kill.
        thrown.sourceOfForce = new Vector3(-4f, 0f, 0f);
        thrown.sourceRadius = 3f;
        dot.ChangeToState("CatapultedEnemy");
        Run(0.5f);
        Assert.True(ObjectPool.instance.ObjectAlreadyPooled(dot.gameObject));
        Assert.Equal(1, EnemiesScene.Score);
    }

    [Fact]
    public void SpawnersPutDotsOnTheirMarkersAndTheTutorialShowsAfterThem()
    {
        EnemiesScene.Load();
        GameObject single = new GameObject("single");
        // The single spawner puts its dot at its own position and is then gone, as the null check
        // below confirms.
        single.AddComponent<SingleEnemySpawner>().transform.position = new Vector3(5f, 3f, 0f);
        GameObject marker = new GameObject("marker");
        marker.transform.position = new Vector3(-5f, -3f, 0f);
        GameObject tutorial = Engine.Asset("tutorial");
        tutorial.tag = "tutorial";
        // Afterwards exactly one object tagged "tutorial" must be found alongside the spawned
        // dots.
        TutorialDotSpawner spawner = new GameObject("tutorialSpawner").AddComponent<TutorialDotSpawner>();
        spawner.spawnMarkers = new List<GameObject> { marker };
        spawner.tutorialToEnable = tutorial;
        Run(0.1f);

        Assert.True(single == null);
        List<EnemyDotAI> dots = EnemiesScene.Dots();
        Assert.Equal(new Vector3(5f, 3f, 0f), dots[0].transform.position);
        Assert.Equal(new Vector3(-5f, -3f, 0f), dots[1].transform.position);
        Assert.Single(GameObject.FindGameObjectsWithTag("tutorial"));
    }

    [Fact]
    public void ANinjaLauncherHoldsItsSpawnedDotsThenFiresThemInward()
    {
        EnemiesScene.Load();
        GameObject launcherObject = new GameObject("launcher");
        // Three markers sit at x = 4 on the launcher, at y = 2, -2 and 3. The spawner is on the
        // launcher object, so the launcher holds the dots it spawns.
        launcherObject.transform.position = new Vector3(4f, 0f, 0f);
        NinjaLauncher launcher = launcherObject.AddComponent<NinjaLauncher>();
        launcher.waitTime = 1f;
        DotSpawner spawner = launcherObject.AddComponent<DotSpawner>();
        spawner.spawnMarkers = new List<GameObject>();
        foreach (float y in new[] { 2f, -2f, 3f })
        {
            GameObject marker = new GameObject("marker");
            marker.transform.position = new Vector3(4f, y, 0f);
            spawner.spawnMarkers.Add(marker);
        }
        // Within 0.5 s, before the 1 s wait ends, every held dot is parented to the launcher and
        // skips collision resolution. The dot at y = 3 is then killed while held.
        Run(0.5f);
        List<EnemyDotAI> held = EnemiesScene.Dots();
        Assert.All(held, d => Assert.Equal(launcherObject.transform, d.transform.parent));
        Assert.All(held, d => Assert.True(d.skipCollisionResolution));
        CollisionResolver.Instance.KillEnemy(held[2]);

        // By 1.2 s the launcher has fired and is destroyed. The two survivors head toward y = 0:
        // the one from y = 2 down, the one from -2 up. Each is unparented with its collider on.
        Run(0.7f);
        Assert.True(launcherObject == null);
        List<EnemyDotAI> fired = EnemiesScene.Dots();
        Assert.Equal(2, fired.Count);
        Assert.Equal(-1f, fired[0].GetComponent<TurretShotEnemy>().direction.y, 3);
        Assert.Equal(1f, fired[1].GetComponent<TurretShotEnemy>().direction.y, 3);
        Assert.All(fired, d => Assert.True(d.collider.enabled && !d.skipCollisionResolution && d.transform.parent == null));
        Assert.True(fired[0].transform.position.y < 2f);
    }

    [Fact]
    public void ADotCannonFiresOnItsPatternAlongItsMount()
    {
        EnemiesScene.Load();
        GameObject cannon = new GameObject("cannon");
        cannon.transform.position = new Vector3(6f, 0f, 0f);
        // The gun mount sits one unit above the cannon, and shots leave along it with direction
        // (0, 1).
        GameObject mount = Child(cannon, "mount", 0f, 1f);
        DotCannon dotCannon = cannon.AddComponent<DotCannon>();
        dotCannon.gunMount = mount;
        dotCannon.activiationDelay = 0.5f;
        // The pattern alternates fire and skip. With the 0.5 s activation delay, 2.3 s in all
        // gives two shots.
        dotCannon.firingPattern = new[] { true, false };
        Run(2.3f);

        Assert.Equal(2, dotCannon.dotsFired);
        EnemyDotAI shot = EnemiesScene.Dots()[0];
        Assert.Equal(Custom, shot.state);
        Assert.Equal(1f, shot.GetComponent<TurretShotEnemy>().direction.y, 3);
        Assert.True(shot.transform.position.y > 1.5f);
    }

    [Fact]
    public void ATurretsShotsChaseThePlayerAndCanBeKilled()
    {
        EnemiesScene.Load();
        GameObject turret = new GameObject("turret");
        turret.transform.position = new Vector3(-6f, 0f, 0f);
        EnemyTurretControl control = turret.AddComponent<EnemyTurretControl>();
        control.barrelMount = turret;
        control.enemyPrefabToFire = ClassicScene.DotPrefab;
        control.reloadSpeed = 0.5f;
        // With a 0.5 s reload, 0.6 s allows a first shot before the turret is destroyed. That
        // leaves exactly one dot, which later chases and moves right from x = -6.
        Run(0.6f);
        Object.Destroy(turret);
        Run(2.5f);

        EnemyDotAI shot = Assert.Single(EnemiesScene.Dots());
        Assert.Equal(Chasing, shot.state);
        Assert.True(shot.transform.position.x > -5f);
        CollisionResolver.Instance.KillEnemy(shot);
        Assert.Equal(1, EnemiesScene.Score);
    }

    [Fact]
    public void ALaserCannonChargesFiresAtThePlayerAndTurnsOff()
    {
        EnemiesScene.Load();
        GameObject beam = Engine.Asset("beam");
        BoxCollider box = beam.AddComponent<BoxCollider>();
        // The beam's trigger box spans local x 0 to 2 from its pivot (size 2, centre 1).
        box.size = new Vector3(2f, 0.2f, 1f);
        box.center = new Vector3(1f, 0f, 0f);
        box.isTrigger = true;
        beam.AddComponent<KillPlayerCollider>();
        EnemyLaserBeamHelper helper = beam.AddComponent<EnemyLaserBeamHelper>();
        helper.originSprite = new GameObject("origin");
        helper.impactSprite = new GameObject("impact");
        GameObject glow = Engine.Asset("glow");
        glow.AddComponent<Animation>();
        GameObject wall = new GameObject("wall");
        wall.layer = LayerMask.NameToLayer("solidColliderCollisionLayer");
        wall.AddComponent<BoxCollider>();
        // The wall is a unit box on the solid-collider layer centred at x = 5. Its near face is at
        // 4.5, where the beam's impact sprite must end.
        wall.transform.position = new Vector3(5f, 0f, 0f);
        GameObject cannon = new GameObject("laser");
        cannon.transform.position = new Vector3(-5f, 0f, 0f);
        GameObject origin = Child(cannon, "origin", 1f);
        EnemyLaserCannon laser = cannon.AddComponent<EnemyLaserCannon>();
        laser.laserBeamPrefab = beam;
        laser.laserChargeGlowPrefab = glow;
        laser.laserOriginPoint = origin;
        laser.firingIntervals = new[] { 1.5f, 5f };
        // The origin child at local x = 1 puts the muzzle at x = -4. 0.5 s of activation plus 0.5
        // s of charge puts the shot near 1 s. So at 0.8 s the beam is off with no crash, and by
        // 1.3 s it is on and has hit the player at the origin.
        laser.activationDelay = 0.5f;
        laser.chargeUpTime = 0.5f;
        Run(0.8f);
        EnemyLaserBeamHelper fired = cannon.GetComponentsInChildren<EnemyLaserBeamHelper>(true)[0];
        Assert.False(fired.gameObject.activeSelf || EnemiesScene.Crashed);

        Run(0.5f);
        Assert.True(fired.gameObject.activeSelf && EnemiesScene.Crashed);
        Assert.Equal(4.5f, fired.impactSprite.transform.position.x, 3);
        Run(2f);
        Assert.False(fired.gameObject.activeSelf);
    }

    [Fact]
    public void ASkewerWaitsThenFliesTheWayItFaces()
    {
        EnemiesScene.Load();
        GameObject prefab = Engine.Asset("skewerPF");
        prefab.AddComponent<EnemySkewer>().timeTilLaunch = 1f;
        prefab.AddComponent<DestroyObjectAfterElapsedTime>().timeToLive = 3f;
        ObjectPool.instance.objectPrefabs.Add(prefab);
        // Facing up gives a z rotation of 90°. The skewer waits 1 s, and the range checked at 1.9
        // s fits about 0.9 s of flight at 2 units per second from y = -4, roughly -2.2. By 3.4 s
        // its 3 s lifetime has removed it.
        GameObject skewer = EnemySkewer.CreateEnemySkewer(new Vector3(0f, -4f, 0f), Vector3.up, 2f);
        Assert.Equal(90f, skewer.transform.rotation.eulerAngles.z, 2);
        Run(0.9f);
        Assert.Equal(-4f, skewer.transform.position.y, 3);
        Run(1f);
        Assert.InRange(skewer.transform.position.y, -2.3f, -1.9f);
        Run(1.5f);
        Assert.True(skewer == null);
    }

    [Fact]
    public void APointoniumWaveCascadesGemsOnItsMarkersAndLetsThemGo()
    {
        EnemiesScene.Load();
        PointoniumWaveController wave = new GameObject("wave").AddComponent<PointoniumWaveController>();
        wave.markers = new List<PointoniumDataMarker>();
        for (int i = 0; i < 3; i++)
        {
            // Markers are children of the wave at x = -6, -5 and -4, all at y = 4.
            PointoniumDataMarker marker = Child(wave.gameObject, "gemMarker", -6f + i, 4f).AddComponent<PointoniumDataMarker>();
            wave.markers.Add(marker);
        }
        wave.spawnDelay = 0.2f;
        wave.cascades = true;
        wave.cascadeTimeGap = 0.5f;
        // With a 0.2 s spawn delay and 0.5 s between cascaded gems, 0.3 s shows one gem and 0.8 s
        // shows two, the second on the second marker.
        Run(0.3f);
        Assert.Single(wave.GetComponentsInChildren<Pointonium>());
        Run(0.5f);
        Pointonium[] gems = wave.GetComponentsInChildren<Pointonium>();
        Assert.Equal(2, gems.Length);
        Assert.Equal(new Vector3(-5f, 4f, 0f), gems[1].transform.position);

        // Disabling the wave lets go of its gems: they are no longer its children, yet they stay
        // active.
        wave.enabled = false;
        Assert.Empty(wave.GetComponentsInChildren<Pointonium>());
        Assert.True(gems[0].gameObject.activeSelf);
    }
}
