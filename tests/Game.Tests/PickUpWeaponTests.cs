/*
 * Builds a Classic scene in which every weapon pick-up, and the objects its action spawns, is
 * assembled from components on assets, then exercises that scene. PickUpScene.Register must run
 * before Load; the test class constructor calls it, so each test starts from freshly built prefabs
 * and a cleared PickUps map. Load sets the PickUpManager deck from the names given, loads the
 * level, adds walls, levels the input and runs the countdown. Step advances one 1/30 s frame and
 * then parks every field pick-up top right, so a test chooses what reaches the player by moving
 * one onto it in Touch. Tests record hits, kills, links and finished weapons through Messenger
 * listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTest;

/// <summary>
/// The Classic scene with every weapon pick-up and the prefabs their actions spawn, built as the
/// game's prefabs would hold them.
/// </summary>
static class PickUpScene
{
    /// <summary>
    /// Pick-up prefabs keyed by the names tests pass to Load and Touch. Nuke and SlowMo point at
    /// ClassicScene's own prefabs; the rest are built in Register through PickUp&lt;T&gt;.
    /// </summary>
    public static readonly Dictionary<string, GameObject> PickUps = new Dictionary<string, GameObject>();
    /// <summary>
    /// The pellet prefab that ShotgunPickUp names. Load adds it to the object pool after the level
    /// loads.
    /// </summary>
    public static GameObject Missile;

    /// <summary>
    /// Adds a trigger collider of type T. Only a SphereCollider takes the radius; other collider
    /// types keep their default shape.
    /// </summary>
    static T Trigger<T>(GameObject go, float radius) where T : Collider
    {
        T c = go.AddComponent<T>();
        c.isTrigger = true;
        if (c is SphereCollider s) s.radius = radius;
        return c;
    }

    static KillCounter Counter(GameObject go, WeaponCounterType type)
    {
        KillCounter counter = go.AddComponent<KillCounter>();
        counter.counterType = type;
        return counter;
    }

    static GameObject PickUp<T>(string name, WeaponCounterType type) where T : PickUp
    {
        // name is also the key in PickUps and the prefab name that FieldPickUp matches, with a
        // (Clone) suffix.
        GameObject go = Engine.Asset(name);
        // The pickUp tag is what Step, OnField and FieldPickUp search for, so every field pick-up
        // must carry it.
        go.tag = "pickUp";
        Trigger<SphereCollider>(go, 0.5f);
        go.AddComponent<CapMovementController>();
        go.AddComponent<PickUpBouncer>();
        T pickUp = go.AddComponent<T>();
        pickUp.pickUpType = type;
        // Held still, so only the pick-up a test puts on the player is collected.
        pickUp.speed = 0f;
        PickUps[name] = go;
        return go;
    }

    /// <summary>Registers the Classic scene with every pick-up; dots come only from the test.</summary>
    public static void Register()
    {
        PickUps.Clear();
        ClassicScene.Register();
        // With no dots from the wave spawner, the only enemies are the ones a test places with
        // Dots, so DotsLeft counts just those.
        ClassicScene.WaveSpawnerPrefab.GetComponent<DotSpawner>().dotCount = 0;
        // A dot's hit collider is a child tagged enemyDotCollider; the stuck dot is sucked in.
        SphereCollider hit = ClassicScene.Make("hit", "enemyDotCollider", ClassicScene.DotPrefab).AddComponent<SphereCollider>();
        hit.radius = 0.5f;
        ClassicScene.DotPrefab.AddComponent<HungryDotSuck>().suckCurve = AnimationCurve.Linear(0f, 1f, 1f, 0f);

        PickUps["Nuke"] = ClassicScene.NukePickUpPrefab;
        PickUps["SlowMo"] = ClassicScene.SlowMoPickUpPrefab;
        // These two prefabs come from ClassicScene rather than PickUp<T>, so they are held still
        // here instead.
        ClassicScene.NukePickUpPrefab.GetComponent<PickUp>().speed = 0f;
        ClassicScene.SlowMoPickUpPrefab.GetComponent<PickUp>().speed = 0f;

        GameObject mace = Engine.Asset("LaserMace");
        Counter(mace, WeaponCounterType.Mace);
        MaceWeapon weapon = mace.AddComponent<MaceWeapon>();
        // Weapon timers are kept short (mace 3 s, shields 2 s, brimstone 1 s), which the 6 s run
        // in the weapon theory outlasts, so each weapon finishes within it.
        weapon.timeLeft = 3f;
        weapon.maceHead = Child(mace, "head");
        Trigger<SphereCollider>(weapon.maceHead, 0.6f);
        weapon.maceHead.AddComponent<DotKillData>();
        mace.AddComponent<HingeJoint>();
        mace.AddComponent<MaceComboMonitor>().rootJoint = mace.GetComponent<HingeJoint>();
        KillCountComboMonitor kills = mace.AddComponent<KillCountComboMonitor>();
        kills.killCounter = mace.GetComponent<KillCounter>();
        // A single threshold of 2 kills gives the "Double" link that the mace case expects.
        kills.thresholds = new[] { 2 };
        kills.messages = new[] { "Double" };
        PickUp<MacePickUp>("MacePickUp", WeaponCounterType.Mace).GetComponent<MacePickUp>().maceObjectPrefab = mace;

        GameObject missile = Engine.Asset("MagicMissile");
        Trigger<SphereCollider>(missile, 0.4f);
        missile.AddComponent<ShotgunPellet>();
        missile.AddComponent<DotKillData>();
        Missile = missile;
        // The pick-up names its pellet by prefab name, so Load has to put Missile into the object
        // pool.
        PickUp<ShotgunPickUp>("ShotgunPickUp", WeaponCounterType.MagicMissile).GetComponent<ShotgunPickUp>().missilePrefabNames = new List<string> { "MagicMissile" };

        GameObject sticky = Engine.Asset("StickyShield");
        sticky.tag = "stickyshield";
        Counter(sticky, WeaponCounterType.Nuke);
        sticky.AddComponent<StickyShield>().timeLeft = 2f;
        HungryShieldComboMonitor hungry = sticky.AddComponent<HungryShieldComboMonitor>();
        // One distance threshold of 1.5 gives the "Hungry" link that the sticky shield case
        // expects.
        hungry.distanceThresholds = new float[] { 1.5f };
        hungry.messages = new[] { "Hungry" };
        PickUp<StickyShieldPickUp>("StickyShieldPickUp", WeaponCounterType.Nuke).GetComponent<StickyShieldPickUp>().stickyPrefab = sticky;

        GameObject costume = Engine.Asset("DotCostume");
        costume.AddComponent<Animation>();
        costume.AddComponent<DotCostumeAnimController>();
        GameObject atomic = Engine.Asset("AtomicShield");
        // dotcostume is the tag the shield theory counts to find atomic shields.
        atomic.tag = "dotcostume";
        Trigger<SphereCollider>(atomic, 1.5f);
        atomic.AddComponent<CatapultCollider>();
        Counter(atomic, WeaponCounterType.DotCostume);
        AtomicShield shield = atomic.AddComponent<AtomicShield>();
        shield.timeLeft = 2f;
        shield.costumePrefab = costume;
        atomic.AddComponent<BrilliantDisguiseComboMonitor>();
        PickUp<AtomicShieldPickUp>("AtomicShieldPickUp", WeaponCounterType.DotCostume).GetComponent<AtomicShieldPickUp>().atomicShieldPrefab = atomic;

        GameObject charge = Engine.Asset("LongshotCharge");
        charge.AddComponent<LongshotCharge>().chargeTime = 2f;
        // The blade's monitor hears its beam's contacts through the charge's body.
        charge.AddComponent<Rigidbody>().isKinematic = true;
        charge.AddComponent<LaserSwordComboMonitor>();
        GameObject beam = Child(charge, "beam");
        beam.AddComponent<BoxCollider>().isTrigger = true;
        // Shifting the centre by half a unit along x puts the unit box between x = 0 and x = 1, so
        // it starts at the charge and extends one way.
        beam.GetComponent<BoxCollider>().center = new Vector3(0.5f, 0f, 0f);
        beam.AddComponent<LaserBeamStretcher>();
        beam.AddComponent<DotKillData>();
        PickUp<LongshotPickUp>("LongshotPickUp", WeaponCounterType.Laser).GetComponent<LongshotPickUp>().longShotChargePrefab = charge;

        GameObject cracker = Engine.Asset("PlanetCracker");
        KillCounter crackerCounter = Counter(cracker, WeaponCounterType.DeathLaser);
        PlanetCrackerManager crackerManager = cracker.AddComponent<PlanetCrackerManager>();
        crackerManager.beam = Child(cracker, "beam");
        // A 1 x 20 x 1 box, long along its y axis.
        crackerManager.beam.AddComponent<BoxCollider>().size = new Vector3(1f, 20f, 1f);
        crackerManager.beam.GetComponent<BoxCollider>().isTrigger = true;
        crackerManager.beam.AddComponent<DotKillData>();
        SatelliteLaserComboMonitor satellite = cracker.AddComponent<SatelliteLaserComboMonitor>();
        // The monitor watches the cracker's root object, and its counter is the one added above.
        satellite.beamObj = cracker;
        satellite.killCounter = crackerCounter;
        PickUp<PlanetCrackerPickUp>("PlanetCrackerPickUp", WeaponCounterType.DeathLaser).GetComponent<PlanetCrackerPickUp>().planetCrackerManagerPrefab = cracker;

        GameObject mark = Engine.Asset("MarkNExecute");
        Counter(mark, WeaponCounterType.MarkAndExecute);
        mark.AddComponent<MarknExecuteManager>().markPrefab = Engine.Asset("Mark");
        mark.AddComponent<MarkAndExecuteComboMonitor>().vipRingPrefab = Engine.Asset("VipRing");
        PickUp<MarkNExecutePickUp>("MarkNExecutePickUp", WeaponCounterType.MarkAndExecute).GetComponent<MarkNExecutePickUp>().markNExecuteManagerPrefab = mark;

        GameObject stone = Engine.Asset("Brimstone");
        stone.tag = "brimstone";
        Trigger<SphereCollider>(stone, 0.75f);
        stone.AddComponent<DotKillData>();
        Counter(stone, WeaponCounterType.Brimstone);
        BrimstoneRoller roller = stone.AddComponent<BrimstoneRoller>();
        roller.timeToLive = 1f;
        roller.ball = Child(stone, "ball");
        roller.trail = Child(stone, "trail").AddComponent<ParticleSystem>();
        roller.deathPrefab = Engine.Asset("BrimstoneDeath");
        stone.AddComponent<BrimstoneComboMonitor>();
        PickUp<PumellBallPickUp>("PumellBallPickUp", WeaponCounterType.Brimstone).GetComponent<PumellBallPickUp>().brimStonePrefab = stone;
    }

    /// <summary>
    /// Loads Classic with the named pick-ups dealt one each (numberOfPickUps of them), runs the
    /// countdown and returns the player, at rest in the middle of the arena.
    /// </summary>
    public static PlayerControl Load(int numberOfPickUps, params string[] pickUps)
    {
        PickUpManager manager = ClassicScene.PickUpMonitorPrefab.GetComponent<PickUpManager>();
        manager.numberOfPickUps = numberOfPickUps;
        manager.validPickUpPrefabs = new List<GameObject>();
        manager.probabilities = new List<int>();
        // A repeated name raises its weight. For example, Nuke, ShotgunPickUp, Nuke, Nuke gives
        // prefabs [Nuke, Shotgun] with probabilities [3, 1].
        foreach (string name in pickUps)
        {
            // A name given n times is dealt n times in each pass of the deck.
            int i = manager.validPickUpPrefabs.IndexOf(PickUps[name]);
            if (i >= 0) manager.probabilities[i]++;
            else
            {
                manager.validPickUpPrefabs.Add(PickUps[name]);
                manager.probabilities.Add(1);
            }
        }
        Application.LoadLevel("Classic");
        // Added to the pool instance present after the level has loaded.
        ObjectPool.instance.objectPrefabs.Add(Missile);
        // The arena's walls, which the Longshot's beams reach to.
        foreach (Vector3 side in new[] { Vector3.right, Vector3.left, Vector3.up, Vector3.down })
        {
            GameObject wall = new GameObject("wall");
            wall.layer = LayerMask.NameToLayer("solidColliderCollisionLayer");
            // Each wall sits half a unit beyond half the arena size along its own axis. With side
            // = right, x is ArenaSize.x / 2 + 0.5, and the zero components of side zero out y and
            // z.
            wall.transform.position = Vector3.Scale(side, ClassicScene.ArenaSize * 0.5f + Vector3.one * 0.5f);
            // The left and right walls are 12 tall; the top and bottom walls are 18 wide.
            wall.transform.localScale = side.x != 0f ? new Vector3(1f, 12f, 1f) : new Vector3(18f, 1f, 1f);
            wall.AddComponent<BoxCollider>();
        }
        // Zero tilt keeps the player at rest through the countdown.
        Tilt(Vector2.zero);
        // The countdown; the pick-ups dealt at its end are parked before they can meet the player.
        for (int i = 0; i < 96; i++) Step();
        PlayerControl player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        // Recentres the player at the origin; Dots places the test's dots along the x axis on
        // either side of it.
        player.transform.position = Vector3.zero;
        return player;
    }

    /// <summary>One frame, then the field's pick-ups are moved out of the player's way (top right).</summary>
    public static void Step()
    {
        Engine.Step(1f / 30f);
        // Every field pick-up, including one dealt in this frame, is moved to (7.5, 4.5). Touch
        // then moves just one of them onto the player before the next Step.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("pickUp")) go.transform.position = new Vector3(7.5f, 4.5f, 0f);
    }

    /// <summary>Tilts the device from the regular grip's rest by the given amount.</summary>
    public static void Tilt(Vector2 by)
    {
        // A zero offset gives (0, -0.6327, -0.92), the regular grip's rest. For example,
        // Tilt((0.1, 0)) gives (0.1, -0.6327, -0.92).
        Input.acceleration = new Vector3(by.x, -0.6327f + by.y, -0.92f);
    }
}

public class PickUpWeaponTests : GameTest
{
    public PickUpWeaponTests()
    {
        // Each test rebuilds the prefabs and clears PickUps before making its own changes to them.
        PickUpScene.Register();
    }

    static void Dots(params float[] xs)
    {
        // Dots lie on the x axis at y = 0.
        foreach (float x in xs) EnemyDotAI.CreateEnemyDot(new Vector3(x, 0f, 0f));
    }

    static int DotsLeft()
    {
        // The enemies CollisionResolver holds are the count of dots still alive.
        return CollisionResolver.Instance.allEnemies.Length;
    }

    static GameObject FieldPickUp(string prefab)
    {
        // Returns the first field pick-up cloned from prefab, or null if there is none.
        return System.Array.Find(GameObject.FindGameObjectsWithTag("pickUp"), go => go.name == prefab + "(Clone)");
    }

    /// <summary>Puts the field's pick-up made from prefab on the player, who collects it; parks the refill.</summary>
    static void Touch(PlayerControl player, string prefab, GameObject pickUp = null)
    {
        (pickUp ?? FieldPickUp(prefab)).transform.position = player.transform.position;
        // Both steps end by parking the field's pick-ups. The touched pick-up must therefore be
        // collected within the first frame, or that step moves it away from the player; a refill
        // dealt in either frame also ends up parked.
        PickUpScene.Step();
        PickUpScene.Step();
    }

    static List<string> Links()
    {
        List<string> links = new List<string>();
        // Records each link's name in order. Tests compare it through string.Join, so no links
        // compares equal to "".
        Messenger<ComboChainLink>.AddListener("comboLinkAdded", l => links.Add(l.LinkName));
        return links;
    }

    static int OnField()
    {
        return GameObject.FindGameObjectsWithTag("pickUp").Length;
    }

    [Fact]
    public void TheFieldsNukeIsCollectedKillsTheDotsNearAndFinishesAndTheFieldIsRefilled()
    {
        // A deck of only Nuke with two dealt, so both field pick-ups are nukes.
        PlayerControl player = PickUpScene.Load(2, "Nuke");
        ScoreData score = GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>();
        List<string> heard = new List<string>();
        Messenger<WeaponCounterType>.AddListener("pickUpHit", t => heard.Add("hit " + t));
        Messenger<GameObject>.AddListener("pickUp_collected", p => heard.Add("collected"));
        KillCounter counter = null;
        Messenger<KillCounter>.AddListener("killCounterAdded", k => counter = k);
        Messenger<GameObject>.AddListener("weaponFinished", w => heard.Add("finished " + w.name + " " + w.GetComponent<KillCounter>().DotKills));
        Assert.Equal(2, OnField());

        // The dots at -2 and 2 are the ones expected killed and the dot at 7 the one left, giving
        // 2 kills and one dot alive.
        Dots(-2f, 2f, 7f);
        Touch(player, "NukePickUp");
        Run(1f);

        Assert.Equal(new[] { "hit Nuke", "collected", "finished NukeExplosion(Clone) 2" }, heard);
        Assert.Equal(1, DotsLeft());
        // The cast checks that the listener got a counter at all. The == null below uses Unity's
        // overloaded equality, which is true once the object has been destroyed.
        Assert.NotNull((object)counter);
        Assert.True(counter == null, "the blast is gone");
        Assert.True(score.score > 0);
        // The field is dealt back up to two after the collection, and the manager's static count
        // agrees.
        Assert.Equal(2, OnField());
        Assert.Equal(2, PickUpManager.CURRENT_PICKUP_COUNT);
    }

    [Theory]
    [InlineData("MacePickUp", "Double")]
    [InlineData("ShotgunPickUp", "")]
    [InlineData("StickyShieldPickUp", "Hungry")]
    [InlineData("LongshotPickUp", "")]
    [InlineData("PlanetCrackerPickUp", "Spring Cleaning")]
    [InlineData("MarkNExecutePickUp", "")]
    [InlineData("PumellBallPickUp", "")]
    public void EachWeaponKillsTheDotsItReachesCountsThemAddsItsLinksAndFinishes(string pickUp, string link)
    {
        PlayerControl player = PickUpScene.Load(1, pickUp);
        List<KillCounter> counters = new List<KillCounter>();
        Messenger<KillCounter>.AddListener("killCounterAdded", counters.Add);
        List<int> finished = new List<int>();
        Messenger<GameObject>.AddListener("weaponFinished", w => finished.Add(w.GetComponent<KillCounter>().DotKills));
        List<string> links = Links();
        Dots(1.5f, 3f, 4.5f, -3f);
        // A slight rightward tilt for 0.1 s points the player toward the three dots at positive x;
        // the tilt is then levelled again.
        PickUpScene.Tilt(new Vector2(0.1f, 0f));
        Touch(player, pickUp);
        Run(0.1f);
        PickUpScene.Tilt(Vector2.zero);
        // Invincibility keeps the player alive through the 6 s run while the weapons and dots act.
        player.MakeInvincible(30f);
        Assert.Single(counters);
        Run(6f);

        Assert.Equal(link, string.Join(",", links));
        Assert.Single(finished);
        // The finished weapon's kill count must equal the number of dots removed from the four,
        // and must be at least one.
        Assert.True(finished[0] >= 1 && finished[0] == 4 - DotsLeft(), finished[0] + " counted, " + DotsLeft() + " left");
        // Unity's equality reads the destroyed counter as null.
        Assert.True(counters[0] == null, "the weapon is gone");
        Assert.Equal(1f, TimeManager.timeScale);
    }

    [Fact]
    public void TheShotgunFansItsPelletsEvenlyAcrossItsSpreadAboutTheHeading()
    {
        // Tags the pellet prefab so its clones can be found by tag; Register leaves it untagged.
        PickUpScene.Missile.tag = "pellet";
        PlayerControl player = PickUpScene.Load(1, "ShotgunPickUp");
        PickUpScene.Tilt(new Vector2(0.1f, 0.05f));
        Run(0.2f);
        Touch(player, "ShotgunPickUp");
        // The heading in degrees, from lastHeading. Each pellet's angle is taken relative to it
        // with DeltaAngle, which keeps results in -180..180.
        float heading = Mathf.Atan2(player.lastHeading.y, player.lastHeading.x) * Mathf.Rad2Deg;
        List<float> angles = new List<float>();
        foreach (GameObject pellet in GameObject.FindGameObjectsWithTag("pellet"))
        {
            Vector3 d = pellet.GetComponent<ShotgunPellet>().Direction;
            angles.Add(Mathf.DeltaAngle(heading, Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg));
        }
        angles.Sort();
        Assert.Equal(3, angles.Count);
        // Three pellets, at -15, 0 and +15 degrees, each matched to one decimal place.
        Assert.Equal(-15f, angles[0], 1);
        Assert.Equal(0f, angles[1], 1);
        Assert.Equal(15f, angles[2], 1);
    }

    [Theory]
    [InlineData(1, "Mace")]
    [InlineData(2, "Shotgun")]
    public void EachPassOfTheDeckDealsItsProportionsAndALockedTierIsReplaced(int classicTier, string replacement)
    {
        // Status_Classic is the unlocked tier. At 1, the tier-2 shotgun is replaced by the mace;
        // at 2, the shotgun is dealt itself.
        PlayerPrefs.SetInt("Status_Classic", classicTier);
        List<string> created = new List<string>();
        // Strips the PickUp(Clone) suffix, so ShotgunPickUp(Clone) becomes Shotgun and
        // NukePickUp(Clone) becomes Nuke.
        Messenger<GameObject>.AddListener("pickUp_created", p => created.Add(p.name.Replace("PickUp(Clone)", "")));
        PickUpScene.PickUps["ShotgunPickUp"].GetComponent<PickUp>().tier = 2;
        ClassicScene.PickUpMonitorPrefab.GetComponent<PickUpManager>().replacementPickUpPrefabs = new List<GameObject> { PickUpScene.PickUps["MacePickUp"] };
        // A deck of three Nukes and one Shotgun with four on the field. Load deals the first pass.
        PickUpScene.Load(4, "Nuke", "ShotgunPickUp", "Nuke", "Nuke");
        List<string> dealt = new List<string> { replacement, "Nuke", "Nuke", "Nuke" };
        dealt.Sort();

        // Popping all four empties the field, so the manager deals a second pass of four.
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("pickUp")) go.GetComponent<PickUp>().Pop();
        Engine.Step(1f / 30f);
        Engine.Step(1f / 30f);

        // The deck is rebuilt when its last card is dealt, so each pass of four deals it all.
        for (int pass = 0; pass < 2; pass++)
        {
            // Each pass is sorted before comparing, because the order within a pass is not
            // asserted.
            List<string> hand = created.GetRange(pass * 4, 4);
            hand.Sort();
            Assert.Equal(dealt, hand);
        }
    }

    [Fact]
    public void WhileABossIsAliveTheFieldIsNotRefilledAndACrashedPlayerCollectsNothing()
    {
        PlayerControl player = PickUpScene.Load(2, "Nuke");
        GameObject boss = new GameObject("boss");
        // This object's presence is what the test treats as a boss being alive.
        boss.AddComponent<BossSpawnHandler>().spawnLocations = new List<GameObject>();
        Touch(player, "NukePickUp");
        Run(0.5f);
        // One nuke is collected and not replaced while the boss exists.
        Assert.Equal(1, OnField());

        // After the crash, touching the remaining nuke leaves it on the field.
        player.CrashAndBurn();
        Touch(player, "NukePickUp");
        Run(0.2f);
        Assert.Equal(1, OnField());
        Object.Destroy(boss);
        Run(0.1f);
        // Destroying the boss lets the field refill to two.
        Assert.Equal(2, OnField());
    }

    [Theory]
    [InlineData("StickyShieldPickUp", "StickyShieldPickUp", 1, 0, "")]
    [InlineData("AtomicShieldPickUp", "AtomicShieldPickUp", 0, 1, "Deep Cover")]
    [InlineData("AtomicShieldPickUp", "StickyShieldPickUp", 1, 0, "")]
    [InlineData("StickyShieldPickUp", "AtomicShieldPickUp", 0, 1, "")]
    public void AShieldPickUpRefillsItsOwnShieldAndRemovesTheOtherKind(string first, string second, int sticky, int atomic, string link)
    {
        // A two-card deck deals first and second. When the names match, the weight is 2 and both
        // cards are that kind.
        PlayerControl player = PickUpScene.Load(2, first, second);
        List<string> links = Links();
        Touch(player, first);
        Run(1.5f);
        Touch(player, second);
        // Past the first shield's 2 s: a refilled shield lasts 2 s from the second pick-up.
        Run(1f);

        // Only the kind picked second remains: a repeat refills it, and a different kind removes
        // the first. Either way one shield exists and the player cannot be killed.
        Assert.Equal(sticky, StickyShield.SHIELD_COUNT);
        Assert.Equal(atomic, AtomicShield.SHIELD_COUNT);
        Assert.Equal(sticky, GameObject.FindGameObjectsWithTag("stickyshield").Length);
        Assert.Equal(atomic, GameObject.FindGameObjectsWithTag("dotcostume").Length);
        Assert.False(player.IsKillable());
        Assert.Equal(link, string.Join(",", links));
    }

    [Theory]
    [InlineData("NNN", "Match 3")]
    [InlineData("NNNN", "Match 3,Match 4")]
    [InlineData("NNMN", "")]
    [InlineData("NN-N", "")]
    public void ThreeNukesCollectedInARowWithinTheTimeLimitMakeAMatch(string hits, string link)
    {
        PlayerControl player = PickUpScene.Load(1, "Nuke");
        new GameObject("multiHit").AddComponent<MultiHitComboMonitor>();
        List<string> links = Links();
        // Each character is one step: N touches a field nuke, M touches a new mace clone, and -
        // touches nothing. The run afterwards is 0.2 s, or 3 s for -. So NNMN breaks the run of
        // nukes with a mace, and NN-N breaks it with a long wait.
        foreach (char c in hits)
        {
            if (c == 'N') Touch(player, "NukePickUp");
            // The mace is cloned directly because the deck holds only nukes; the prefab name goes
            // unused since the pick-up is passed in.
            if (c == 'M') Touch(player, null, (GameObject)Object.Instantiate(PickUpScene.PickUps["MacePickUp"]));
            Run(c == '-' ? 3f : 0.2f);
        }
        Assert.Equal(link, string.Join(",", links));
    }

    [Theory]
    [InlineData(10, "You Only Tilt Twice")]
    [InlineData(9, "")]
    public void MarkAndExecutePaintsDotsWhilePlayIsFrozenThenExecutesThemAll(int dotCount, string link)
    {
        PlayerControl player = PickUpScene.Load(1, "MarkNExecutePickUp");
        player.MakeInvincible(30f);
        // Dots 1.3 apart along y = 3, starting at x = -6.5. With ten dots, the last is at -6.5 +
        // 1.3 * 9 = 5.2.
        for (int i = 0; i < dotCount; i++) EnemyDotAI.CreateEnemyDot(new Vector3(-6.5f + 1.3f * i, 3f, 0f));
        int painted = 0;
        Messenger<GameObject>.AddListener("targetPainted", d => painted++);
        List<string> links = Links();
        Touch(player, "MarkNExecutePickUp");
        Run(1f);
        // One second in, game time is frozen and no dot has died yet.
        Assert.Equal(0f, TimeManager.deltaTime);
        Assert.Equal(dotCount, DotsLeft());

        Run(2f);
        // By 3 s every dot has been painted and executed. Ten dots earn the link and nine do not.
        Assert.Equal(dotCount, painted);
        Assert.Equal(0, DotsLeft());
        Assert.Equal(link, string.Join(",", links));
        Assert.True(TimeManager.deltaTime > 0f);
    }

    [Fact]
    public void PickUpsDriftAndBounceOffTheArenaEdgesAndOffEachOther()
    {
        // Forty dealt at once: some land on each other and bounce in the frame they are dealt.
        PickUpScene.Load(40, "MacePickUp");
        GameObject[] p = GameObject.FindGameObjectsWithTag("pickUp");
        // p[0], at x = 7.8, heads right toward the edge. p[1] and p[2], 1.4 apart, head toward
        // each other.
        Vector3[] at = { new Vector3(7.8f, 3f, 0f), new Vector3(-4f, -3f, 0f), new Vector3(-2.6f, -3f, 0f) };
        Vector3[] heading = { Vector3.right, Vector3.right, Vector3.left };
        for (int i = 0; i < 3; i++)
        {
            p[i].transform.position = at[i];
            p[i].GetComponent<PickUp>().Direction = heading[i];
            p[i].GetComponent<PickUp>().speed = 1f;
        }
        Run(1.5f);

        // p[0] must have come back, left of where it started and heading left. p[1] and p[2] must
        // each have ended on the far side of their starting points.
        Assert.True(p[0].transform.position.x < 7.8f && p[0].GetComponent<PickUp>().Direction.x < 0f);
        Assert.True(p[1].transform.position.x < -4f && p[2].transform.position.x > -2.6f);
    }

    [Fact]
    public void SlowMoEasesTimeDownToFourTenthsAndBackUp()
    {
        PlayerControl player = PickUpScene.Load(1, "SlowMo");
        Touch(player, "SlowMoPickUp");
        float slowest = 1f;
        // 90 frames of 1/30 s make 3 s, and the loop keeps the lowest Time.timeScale seen over
        // them.
        for (int i = 0; i < 90; i++)
        {
            Engine.Step(1f / 30f);
            slowest = Mathf.Min(slowest, Time.timeScale);
        }
        Assert.Equal(0.4f, slowest, 3);
        Assert.Equal(1f, Time.timeScale);
        // Once slow motion ends, the physics step is back at 1/60 s.
        Assert.Equal(1f / 60f, Time.fixedDeltaTime, 5);
    }

    [Fact]
    public void TheLongshotsBladePushesAPickUpAsideOnceForALink()
    {
        PlayerControl player = PickUpScene.Load(2, "LongshotPickUp", "Nuke");
        List<string> links = Links();
        PickUpScene.Tilt(new Vector2(0.1f, 0f));
        Touch(player, "LongshotPickUp");
        GameObject nuke = FieldPickUp("NukePickUp");
        // Places the nuke at x = -4, on the opposite side from the rightward tilt.
        nuke.transform.position = new Vector3(-4f, 0f, 0f);
        Run(1.5f);

        Assert.Equal("Laser Pool", string.Join(",", links));
        // Turned square to the blade; the arena's edges reflect it but keep it square.
        Assert.True(Mathf.Abs(nuke.GetComponent<PickUp>().Direction.x) < 0.05f);
    }
}
