/*
 * Builds a boss-ready Classic scene and hand-assembled boss prefabs, then advances the game clock
 * to check how each boss kind spawns, moves, dies and pays out. BossScene.Load runs
 * CrashScene.Load with a hook that sets the wave spawner and pick-up monitor counts before the
 * level loads. It then fits the main camera with the boss-fight effects, walls in the arena and
 * adds a physics dot prefab to the object pool. BossScene.Boss and the local builders (AxeBoss,
 * CrateBoss, DotBomb) configure template objects. The tests then inspect Instantiate copies of
 * those templates, and Part and Touch find a copy's children by name and put the player on them
 * for one frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTest;

/// <summary>The Classic scene with what boss fights need (walls, iris, cinematic filter), and boss prefabs.</summary>
static class BossScene
{
    /// <summary>Without a field, the wave spawner and pick-up monitor bring nothing (bosses meet an empty arena).</summary>
    public static PlayerControl Load(bool field = false)
    {
        // The hook runs after ClassicScene.Register and before the level loads, so these counts
        // are already in the prefabs the scene instantiates; 0 leaves the arena with no dots or
        // pick-ups, 2 gives the encounter test a field to clear.
        PlayerControl player = CrashScene.Load(true, () =>
        {
            ClassicScene.WaveSpawnerPrefab.GetComponent<DotSpawner>().dotCount = field ? 2 : 0;
            ClassicScene.PickUpMonitorPrefab.GetComponent<PickUpManager>().numberOfPickUps = field ? 2 : 0;
        });
        GameObject cam = Camera.main.gameObject;
        // Unity defers Awake and OnEnable of components added to an inactive object until it is
        // reactivated, so CinematicFilter first runs with its curves, bloom and letterbox fields
        // already assigned.
        cam.SetActive(false);
        // IrisZoom starts disabled; the encounter test expects the boss intro to have enabled it.
        cam.AddComponent<IrisZoom>().enabled = false;
        CinematicFilter filter = cam.AddComponent<CinematicFilter>();
        filter.curves = cam.AddComponent<ColorCorrectionCurves>();
        filter.bloom = cam.AddComponent<Bloom>();
        filter.letterBoxPrefab = Engine.Asset("LetterBox");
        cam.SetActive(true);
        // Wall centres at x ±8.5 and y ±5.5 with thickness 1 leave an inner arena from −8 to 8
        // across and −5 to 5 up.
        Wall("leftWall", -8.5f, 0f, 1f, 10f);
        Wall("rightWall", 8.5f, 0f, 1f, 10f);
        Wall("topWall", 0f, 5.5f, 16f, 1f);
        Wall("bottomWall", 0f, -5.5f, 16f, 1f);

        // PhysicsDotBehavior starts off in the pooled prefab; the axe test expects dots spawned
        // from the pool to have it enabled, and the bomb test expects them to carry this prefab's
        // name.
        GameObject physicsDot = Engine.Asset("EnemyDotWithPhysics");
        Child(physicsDot, "sprite");
        physicsDot.AddComponent<SphereCollider>();
        physicsDot.AddComponent<EnemyDotAI>();
        physicsDot.AddComponent<PhysicsDotBehavior>().enabled = false;
        ObjectPool.instance.objectPrefabs.Add(physicsDot);
        return player;
    }

    static void Wall(string tag, float x, float y, float w, float h)
    {
        GameObject wall = new GameObject(tag);
        // Name and tag are the same string, so each wall can be found by its tag.
        wall.tag = tag;
        wall.transform.position = new Vector3(x, y, 0f);
        wall.AddComponent<BoxCollider>().size = new Vector3(w, h, 1f);
    }

    /// <summary>A boss root (tagged boss, counted unless a mini boss) with a core and weak points at (±3, 3).</summary>
    public static GameObject Boss<T>(string name, int weakpoints, bool miniBoss = false) where T : Component
    {
        GameObject root = Engine.Asset(name);
        root.tag = "boss";
        // Mini bosses get no BossSpawnHandler, and the mini boss tests expect no boss rewards; the
        // spawn list starts empty so a test can add spawn points to it.
        if (!miniBoss) root.AddComponent<BossSpawnHandler>().spawnLocations = new List<GameObject>();
        // Transform acts as a "no behaviour" marker here, because every GameObject already has one
        // and none is added.
        if (typeof(T) != typeof(Transform)) root.AddComponent<T>();
        BossCore core = Child(root, "core").AddComponent<BossCore>();
        core.isMiniBoss = miniBoss;
        core.weakpoints = new List<GameObject>();
        for (int i = 0; i < weakpoints; i++)
        {
            // Weak point i sits at x = 6i − 3, so two weak points land at (−3, 3) and (3, 3); a
            // third would sit at (9, 3), past the right wall's inner edge at 8.
            GameObject wp = Child(root, "weakpoint" + i, 6f * i - 3f, 3f);
            // A trigger collider reports the player's overlap without pushing the player back.
            wp.AddComponent<SphereCollider>().isTrigger = true;
            wp.AddComponent<BossWeakpoint>().dependentObjects = new List<GameObject>();
            core.weakpoints.Add(wp);
        }
        return root;
    }

    /// <summary>
    /// Searches the root and all its descendants, inactive ones included, and returns the first
    /// object with that exact name, or null when there is none; the tests use null to check that a
    /// part was destroyed.
    /// </summary>
    public static GameObject Part(GameObject root, string name)
    {
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            if (t.gameObject.name == name) return t.gameObject;
        }
        return null;
    }

    public static void Touch(PlayerControl player, GameObject target)
    {
        // z is forced to 0 so the player stays on the play plane, whatever the target's depth.
        player.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, 0f);
        // One 1/30 s step lets the game react to the overlap before the test checks the result.
        Engine.Step(1f / 30f);
    }
}

public class BossTests : GameTest
{
    [Fact]
    public void EncounterFreezesClearsTheFieldAndSpawnsABossBeatenByItsWeakpoints()
    {
        // A field of two dots and two pick-ups lets the test check that the encounter clears them.
        PlayerControl player = BossScene.Load(true);
        List<int> unlocked = new List<int>();
        Messenger<int>.AddListener("update_unlock_award", id => unlocked.Add(id));
        ScoreData score = CrashScene.Score;
        // The combo starts at 2, and the final check expects 6, so beating this boss adds 4.
        score.AddToCombo(2);
        GameObject encounter = Engine.Asset("BossEncounter");
        BossEncounterSpawner spawner = encounter.AddComponent<BossEncounterSpawner>();
        spawner.bossIntroPrefab = Engine.Asset("BossIntro");
        spawner.bossEncounterPrefab = BossScene.Boss<Transform>("TestBoss", 2);
        // With a 1 s intro the test expects, at 1.2 s, a frozen clock with the intro showing and
        // no boss counted yet; by 3.2 s the intro is gone and one boss is counted.
        spawner.bossIntroTime = 1f;
        Object.Instantiate(encounter);
        Run(1.2f);
        Assert.Equal(0f, TimeManager.timeScale);
        Assert.NotNull(CrashScene.Find("BossIntro(Clone)"));
        Assert.Equal(0, BossSpawnHandler.BOSS_COUNT);
        Run(2f);
        Assert.Null(CrashScene.Find("BossIntro(Clone)"));
        Assert.Equal(1, BossSpawnHandler.BOSS_COUNT);
        Assert.Empty(CollisionResolver.Instance.allEnemies);
        Assert.Empty(GameObject.FindGameObjectsWithTag("pickUp"));
        Assert.Null(GameObject.FindGameObjectWithTag("enemySpawner"));
        Assert.False(player.GetComponent<SphereCollider>().isTrigger);
        Assert.True(Camera.main.GetComponent<IrisZoom>().enabled);
        // Game time is still frozen at 6.8 s (1.2 + 2 + 3.6) and running at normal scale by 7.2 s,
        // and the encounter object is gone by then.
        Run(3.6f);
        Assert.Equal(0f, TimeManager.deltaTime);
        Run(0.4f);
        Assert.Equal(1f, TimeManager.timeScale);
        Assert.True(TimeManager.deltaTime > 0f);
        Assert.Null(CrashScene.Find("BossEncounter(Clone)"));

        GameObject boss = GameObject.FindGameObjectWithTag("boss");
        // Destroying one of the two weak points removes it but keeps the boss counted; the second
        // one ends the fight.
        BossScene.Touch(player, BossScene.Part(boss, "weakpoint0"));
        Assert.Null(BossScene.Part(boss, "weakpoint0"));
        Assert.Equal(1, BossSpawnHandler.BOSS_COUNT);
        BossScene.Touch(player, BossScene.Part(boss, "weakpoint1"));
        Assert.Equal(0, BossSpawnHandler.BOSS_COUNT);
        // Unity's bool conversion reports a destroyed object as false, so this checks that the
        // boss was destroyed.
        Assert.False(boss);
        Assert.Equal(6, score.currentCombo);
        Assert.Contains(OpenIABAwards.BEAT_FIRST_BOSS, unlocked);
        Assert.Equal(1, PlayerPrefs.GetInt("classic_boss_index"));
        // The player's collider is a trigger again after the boss, the reverse of the non-trigger
        // state seen during the fight.
        Assert.True(player.GetComponent<SphereCollider>().isTrigger);
        Assert.True(player.IsAlive());
    }

    [Fact]
    public void GauntletSpawnsEncountersInOrderAtTheirSpawnPointOnlyWhileNoBossLives()
    {
        // No field here, so the only tagged boss objects are the ones the gauntlet spawns.
        BossScene.Load();
        GameObject a = BossScene.Boss<Transform>("BossA", 1);
        GameObject spot = new GameObject("spot");
        // The spot sits at z 5, but the spawned boss is expected at (2, 1, 0), so the spot's depth
        // is not kept.
        spot.transform.position = new Vector3(2f, 1f, 5f);
        a.GetComponent<BossSpawnHandler>().spawnLocations.Add(spot);
        GauntletEncounterSpawner gauntlet = new GameObject("gauntlet").AddComponent<GauntletEncounterSpawner>();
        gauntlet.encounterWavePrefabs = new List<GameObject> { a, BossScene.Boss<Transform>("BossB", 1) };
        // Nothing spawns at 2.9 s and the first boss is there by 3.1 s, so the first spawn comes
        // at about 3 s.
        Run(2.9f);
        Assert.Null(GameObject.FindGameObjectWithTag("boss"));
        Run(0.2f);
        GameObject first = GameObject.FindGameObjectWithTag("boss");
        Assert.Equal("BossA(Clone)", first.name);
        Assert.Equal(new Vector3(2f, 1f, 0f), first.transform.position);
        Assert.Single(GameObject.FindGameObjectsWithTag("boss"));
        // After each destroyed boss the next template follows about 3 s later, BossA, BossB, then
        // back to BossA, and the count is 0 in between.
        foreach (string next in new[] { "BossB(Clone)", "BossA(Clone)" })
        {
            // Object.Destroy takes effect at the end of the frame, which the following Run covers.
            Object.Destroy(GameObject.FindGameObjectWithTag("boss"));
            Run(2.9f);
            Assert.Equal(0, BossSpawnHandler.BOSS_COUNT);
            Run(0.2f);
            Assert.Equal(next, GameObject.FindGameObjectWithTag("boss").name);
            Assert.Equal(1, BossSpawnHandler.BOSS_COUNT);
        }
    }

    [Fact]
    public void MiniBossPlaysItsDeathSequenceWithHarmlessPartsAndNoBossRewards()
    {
        PlayerControl player = BossScene.Load();
        // A mini boss with one weak point, so touching that weak point beats it.
        GameObject prefab = BossScene.Boss<Transform>("MiniBoss", 1, true);
        BossCore core = prefab.GetComponentInChildren<BossCore>();
        GameObject weakpoint = core.weakpoints[0];
        BossWeakpoint wp = weakpoint.GetComponent<BossWeakpoint>();
        wp.weakpointDeathSequencer = Child(prefab, "wpDeath");
        // The death sequencers are kept inactive in the template, so a test can check that beating
        // the weak point or the core activates them.
        wp.weakpointDeathSequencer.SetActive(false);
        wp.deathDuration = 0.5f;
        // The arm at (6, −3) depends on the weak point, and the blade at (−6, −3) is a child of
        // the core; both can kill the player while the boss is alive.
        GameObject arm = Child(prefab, "arm", 6f, -3f);
        arm.AddComponent<KillPlayerCollider>();
        wp.dependentObjects.Add(arm);
        Child(core.gameObject, "blade", -6f, -3f).AddComponent<KillPlayerCollider>();
        core.deathSequencerRootObject = Child(prefab, "death");
        core.deathDuration = 1f;
        BossFinalExplosion explosion = core.deathSequencerRootObject.AddComponent<BossFinalExplosion>();
        explosion.explosionPrefab = Engine.Asset("Explosion");
        explosion.targetSpawnObject = core.gameObject;
        core.deathSequencerRootObject.SetActive(false);
        ScoreData score = CrashScene.Score;

        GameObject boss = (GameObject)Object.Instantiate(prefab);
        Engine.Step(1f / 30f);
        // Unlike a full boss fight, the player's collider stays a trigger when a mini boss
        // appears.
        Assert.True(player.GetComponent<SphereCollider>().isTrigger);
        BossScene.Touch(player, BossScene.Part(boss, "weakpoint0"));
        Assert.True(BossScene.Part(boss, "wpDeath").activeSelf);
        Engine.Step(1f / 30f);
        // A mini boss is expected to add only 1 to the combo, and to log a Flurry event with its
        // instance name instead of unlocking a boss award.
        Assert.Equal(1, score.currentCombo);
        Assert.NotNull(CrashScene.Find("Explosion(Clone)"));
        Assert.Contains(FlurryAndroid.loggedEvents, e => e.eventName == "mini_boss_defeated_MiniBoss(Clone)");
        // After the weak point dies, touching either killer part must leave the player alive.
        foreach (string part in new[] { "arm", "blade" })
        {
            BossScene.Touch(player, BossScene.Part(boss, part));
            Assert.True(player.IsAlive());
        }
        // The arm is gone by 1.7 s, while the boss itself is still alive then and is destroyed
        // within the next 0.4 s.
        Run(1.7f);
        Assert.Null(BossScene.Part(boss, "arm"));
        Assert.True(boss);
        Run(0.4f);
        Assert.False(boss);
    }

    static GameObject AxeBoss(float y)
    {
        // The axe starts at (−6, y), so y picks the horizontal line it flies along.
        GameObject axe = Engine.Asset("AxeBoss");
        axe.tag = "boss";
        axe.transform.position = new Vector3(-6f, y, 0f);
        axe.AddComponent<BossSpawnHandler>().spawnLocations = new List<GameObject>();
        AxeBoss boss = axe.AddComponent<AxeBoss>();
        boss.axeBody = Child(axe, "axeBody");
        boss.axeBody.AddComponent<Rigidbody>();
        boss.axeBody.AddComponent<BoxCollider>();
        // The helper on the body points back to the root that carries AxeBoss.
        boss.axeBody.AddComponent<AxeBossHelper>().axeBossScriptOwner = axe;
        GameObject blade = Child(boss.axeBody, "blade");
        SphereCollider edge = blade.AddComponent<SphereCollider>();
        edge.isTrigger = true;
        edge.radius = 1f;
        // Only the blade's radius-1 trigger is listed as a hitting collider.
        boss.colliders = new List<GameObject> { blade };
        boss.flash = Child(axe, "flash");
        // Two markers on the body at ±0.5 are expected to become the two dots the axe breaks into.
        boss.dotSpawnMarkers = new List<GameObject> { Child(boss.axeBody, "m0", 0f, 0.5f), Child(boss.axeBody, "m1", 0f, -0.5f) };
        return (GameObject)Object.Instantiate(axe);
    }

    [Fact]
    public void AxeFliesAtTheRightWallAndBreaksIntoDots()
    {
        BossScene.Load();
        GameObject axe = AxeBoss(-3f);
        Run(1f);
        // After 1 s the flash has shrunk to zero height and the body has moved right, past x −3.
        Assert.Equal(0f, BossScene.Part(axe, "flash").transform.localScale.y);
        Assert.True(BossScene.Part(axe, "axeBody").transform.position.x > -3f);
        // By 4 s the axe is destroyed, no boss is counted, and the pool has produced one physics
        // dot per marker.
        Run(3f);
        Assert.False(axe);
        Assert.Equal(0, BossSpawnHandler.BOSS_COUNT);
        GameObject[] dots = CollisionResolver.Instance.allEnemies;
        Assert.Equal(2, dots.Length);
        Assert.All(dots, d => Assert.True(d.GetComponent<PhysicsDotBehavior>().enabled));
    }

    [Fact]
    public void AxeCrashesThePlayerInItsPathWhoDiesWithoutRevival()
    {
        PlayerControl player = BossScene.Load();
        // At y 0 the axe's path crosses the player, and the player has a crash state by 1.3 s.
        AxeBoss(0f);
        Run(1.3f);
        Assert.Equal(PlayerState.Crashing, player.playerState);
        // BossScene.Load allows revival, yet no revival target appears while a boss is alive.
        Assert.Null(CrashScene.Find("RevivalTarget(Clone)"));
        Run(1f);
        Assert.True(GameFlowControl.IsGameOver);
        Assert.Null(GameObject.FindGameObjectWithTag("boss"));
    }

    static GameObject CrateBoss()
    {
        GameObject prefab = BossScene.Boss<CrateBoss>("CrateBoss", 2);
        CrateBoss crate = prefab.GetComponent<CrateBoss>();
        // The same child serves as both the crate's rigidbody object and its collider object.
        crate.crateRigidBody = crate.colliderObject = Child(prefab, "crateBody");
        crate.crateRigidBody.AddComponent<Rigidbody>();
        crate.crateRigidBody.AddComponent<SphereCollider>().isTrigger = true;
        CrateBossHelper fuse = crate.crateRigidBody.AddComponent<CrateBossHelper>();
        fuse.crateBossOwner = prefab;
        fuse.crateTimer = Child(crate.crateRigidBody, "timer");
        fuse.crateTimer.AddComponent<TextMesh>();
        // One marker on each side of the centre, matching the two jewels or dots the tests expect.
        crate.dotSpawnMarkers = new List<GameObject> { Child(prefab, "m0", -1f, 0f), Child(prefab, "m1", 1f, 0f) };
        return (GameObject)Object.Instantiate(prefab);
    }

    [Fact]
    public void CrateJumpsAtEachWeakpointAndDropsLargeJewelsWhenBeaten()
    {
        PlayerControl player = BossScene.Load();
        // The player starts at (−6, −3), at the left end of the lower half of the arena.
        player.transform.position = new Vector3(-6f, -3f, 0f);
        GameObject crate = CrateBoss();
        Engine.Step(1f / 30f);
        BossScene.Touch(player, BossScene.Part(crate, "weakpoint0"));
        // Losing the first weak point is expected to give the crate body an upward velocity of 3,
        // to 3 decimals.
        Assert.Equal(3f, BossScene.Part(crate, "crateBody").GetComponent<Rigidbody>().velocity.y, 3);
        BossScene.Touch(player, BossScene.Part(crate, "weakpoint1"));
        Assert.False(crate);
        // Beaten, the crate leaves one large jewel per marker and no danger to the player.
        Assert.Equal(2, CrashScene.All("Pointonium_large").Count);
        Assert.True(player.IsAlive());
    }

    [Fact]
    public void CrateFuseCountsDownThenBlowsDotsOut()
    {
        PlayerControl player = BossScene.Load();
        player.transform.position = new Vector3(-6f, -3f, 0f);
        GameObject crate = CrateBoss();
        Run(1.5f);
        // At 1.5 s the fuse text reads "3"; by 5.1 s the crate is gone and its two dots fly off
        // faster than 5 units per second.
        Assert.Equal("3", BossScene.Part(crate, "timer").GetComponent<TextMesh>().text);
        Run(3.6f);
        Assert.False(crate);
        GameObject[] dots = CollisionResolver.Instance.allEnemies;
        Assert.Equal(2, dots.Length);
        Assert.True(dots[0].GetComponent<Rigidbody>().velocity.magnitude > 5f);
    }

    [Fact]
    public void CannonTravelsBetweenItsEndsTurningUntilItsLifeRunsOut()
    {
        BossScene.Load();
        GameObject prefab = Engine.Asset("CannonBoss");
        CannonBoss cannon = prefab.AddComponent<CannonBoss>();
        cannon.endPoint1 = Child(prefab, "end1", -5f, 0f);
        cannon.endPoint2 = Child(prefab, "end2", 5f, 0f);
        // The container starts at end1, x −5, so its travel runs from −5 to 5.
        cannon.travelingContainer = Child(prefab, "container", -5f, 0f);
        cannon.travelTime = 1f;
        cannon.lifeTime = 3.5f;
        // At 90°/s the barrel turns 90° during the first 1 s leg.
        Child(cannon.travelingContainer, "barrel").AddComponent<CannonBossHelper>().rotationSpeed = 90f;
        GameObject boss = (GameObject)Object.Instantiate(prefab);
        // With a 1 s travel time the container reaches x 5 at 1 s and is back at −5 at 2 s.
        Run(1f);
        Assert.Equal(5f, BossScene.Part(boss, "container").transform.position.x, 2);
        Assert.Equal(90f, BossScene.Part(boss, "barrel").transform.localEulerAngles.z, 0);
        Run(1f);
        Assert.Equal(-5f, BossScene.Part(boss, "container").transform.position.x, 2);
        // At 3.6 s the 3.5 s lifetime has passed and the cannon is destroyed.
        Run(1.6f);
        Assert.False(boss);
    }

    [Fact]
    public void SpoutCrossesFromTheLeftWallAndGoesPastTheRightWall()
    {
        BossScene.Load();
        GameObject prefab = Engine.Asset("SpoutBoss");
        prefab.transform.position = new Vector3(-9f, 0f, 0f);
        prefab.AddComponent<SpoutBoss>().speed = 10f;
        prefab.AddComponent<SphereCollider>().isTrigger = true;
        GameObject spout = (GameObject)Object.Instantiate(prefab);
        // From x −9 at speed 10, 1.7 s gives −9 + 17 = 8 (checked to 0 decimals), with y still
        // inside the arena.
        Run(1.7f);
        Assert.Equal(8f, spout.transform.position.x, 0);
        Assert.InRange(spout.transform.position.y, -5f, 5f);
        // By 2 s it would be at x 11, past the right wall, and it is destroyed.
        Run(0.3f);
        Assert.False(spout);
    }

    static GameObject DotBomb()
    {
        // A mini boss with one weak point, so one touch defuses it.
        GameObject prefab = BossScene.Boss<DotBombBoss>("DotBomb", 1, true);
        DotBombBoss bomb = prefab.GetComponent<DotBombBoss>();
        bomb.deathPrefab = Engine.Asset("BombDeath");
        bomb.nukeExplosionPrefab = Engine.Asset("BombNuke");
        bomb.dotSpawnMarkers = new List<GameObject> { Child(prefab, "m0", -1f, 0f), Child(prefab, "m1", 1f, 0f) };
        // The combo monitor reads its count from a KillCounter on the same object.
        prefab.AddComponent<DotBombBossComboMonitor>().killCounter = prefab.AddComponent<KillCounter>();
        return (GameObject)Object.Instantiate(prefab);
    }

    [Fact]
    public void DefusedDotBombPaysAComboAndFiftyKills()
    {
        PlayerControl player = BossScene.Load();
        List<int> unlocked = new List<int>();
        Messenger<int>.AddListener("update_unlock_award", id => unlocked.Add(id));
        GameObject bomb = DotBomb();
        Engine.Step(1f / 30f);
        BossScene.Touch(player, BossScene.Part(bomb, "weakpoint0"));
        Assert.False(bomb);
        Assert.NotNull(CrashScene.Find("BombNuke(Clone)"));
        Assert.NotNull(CrashScene.Find("BombDeath(Clone)"));
        // Defusing unlocks award 6 and keeps a combo running.
        Assert.Contains(6, unlocked);
        Assert.True(ComboMonitor.Instance.IsInCombo);
        // 51 is the starting combo of 1 plus the 50 kills the test name promises.
        Assert.Equal(51, CrashScene.Score.currentCombo);
    }

    [Fact]
    public void DotBombLeftAloneBlowsPhysicsDotsOut()
    {
        PlayerControl player = BossScene.Load();
        player.transform.position = new Vector3(-6f, -3f, 0f);
        GameObject bomb = DotBomb();
        // Left alone, the bomb goes off by 3.1 s and leaves one pooled physics dot per marker.
        Run(3.1f);
        Assert.False(bomb);
        Assert.NotNull(CrashScene.Find("BombDeath(Clone)"));
        GameObject[] dots = CollisionResolver.Instance.allEnemies;
        Assert.Equal(2, dots.Length);
        Assert.All(dots, d => Assert.Equal("EnemyDotWithPhysics", d.name));
    }
}
