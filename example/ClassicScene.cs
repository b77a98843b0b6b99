/*
 * Register fills the static prefab fields in a fixed order, and Build later reads those fields
 * when a scene is loaded. Each Build* helper creates assets with Engine.Asset, adds components and
 * wires them to each other, often with Make and Label making named child objects.
 * BuildPickUpPrefabs sets NukePickUpPrefab before the pick-up monitor lists it. BuildResources
 * sets AwardManagerPrefab before Award parents award objects under it. Screens go through
 * ScreenPrefab, which also registers them under "GameUI/".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of the Classic game scene: what the scene and its prefabs would hold in Unity,
/// built in code. Register() makes the prefabs, registers the resources that Resources.Load asks
/// for and the "Classic", "CodeRed" and "EmptyLoadingScene" scenes; Application.LoadLevel builds
/// one. The prefab fields may be changed after Register and before the scene loads.
/// </summary>
public static class ClassicScene
{
    /// <summary>
    /// These are null until Register runs, and Build copies them into the scene's components. The
    /// nuke explosion is held by no field; it is reachable only through
    /// NukePickUp.nukeExplosionPrefab.
    /// </summary>
    public static GameObject DotPrefab, DotDeathPrefab, GemPrefab, LargeGemPrefab;
    public static GameObject WaveSpawnerPrefab, PickUpMonitorPrefab, NukePickUpPrefab, SlowMoPickUpPrefab;
    public static GameObject RevivalTargetPrefab, SmokePrefab, ReticlePrefab, PlayerDeathPrefab;
    public static GameObject AwardManagerPrefab, GameOverScreenPrefab;

    /// <summary>The arena, centred on the origin.</summary>
    public static Vector3 ArenaSize = new Vector3(16f, 10f, 1f);

    /// <summary>
    /// The scenes are registered as lambdas, so Build runs on each load and reads whatever the
    /// prefab fields hold at that moment.
    /// </summary>
    public static void Register()
    {
        BuildEnemyPrefabs();
        BuildPickUpPrefabs();
        BuildPlayerPrefabs();
        BuildResources();
        Engine.AddScene("Classic", () => Build(GameType.Classic));
        Engine.AddScene("CodeRed", () => Build(GameType.CodeRed));
        Engine.AddScene("EmptyLoadingScene", () => new GameObject("SceneLoader").AddComponent<SceneLoader>());
    }

    /// <summary>
    /// A null tag leaves Unity's default "Untagged", which is the tag Program.Named searches. A
    /// null parent leaves the object at the root.
    /// </summary>
    public static GameObject Make(string name, string tag, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static void BuildEnemyPrefabs()
    {
        DotPrefab = Engine.Asset("EnemyDot");
        Make("sprite", null, DotPrefab);
        DotPrefab.AddComponent<SphereCollider>().radius = 0.5f;
        DotPrefab.AddComponent<EnemyDotAI>();
        // The behaviours a dot switches to by name; off until ChangeToState picks one.
        foreach (EnemyBehavior b in new EnemyBehavior[] { DotPrefab.AddComponent<CatapultedEnemy>(), DotPrefab.AddComponent<CapturedEnemy>(),
            DotPrefab.AddComponent<PhysicsDotBehavior>(), DotPrefab.AddComponent<TurretShotEnemy>() }) b.enabled = false;

        DotDeathPrefab = Engine.Asset("DotDeath");
        DotDeathAnim death = DotDeathPrefab.AddComponent<DotDeathAnim>();
        death.timeToLive = 0.5f;
        death.resetChildren = new List<PooledAnimatedSprite>();

        // Each gem gets a multiplierValue: 1 for the small gem and 5 for the large one.
        GemPrefab = Gem("Pointonium", 1);
        LargeGemPrefab = Gem("Pointonium_large", 5);

        WaveSpawnerPrefab = Engine.Asset("WaveSpawner");
        WaveSpawnerPrefab.tag = "enemySpawner";
        // The spawner is set with dotCount 2, spawnDelay 1 s and repeats on, with repeatTime 3 s.
        DotSpawner spawner = WaveSpawnerPrefab.AddComponent<DotSpawner>();
        spawner.dotCount = 2;
        spawner.spawnDelay = 1f;
        spawner.repeats = true;
        spawner.repeatTime = 3f;
    }

    /// <summary>
    /// The tk2dSprite sits on a "sprite" child, and the Pointonium component points at it.
    /// </summary>
    static GameObject Gem(string name, int value)
    {
        GameObject gem = Engine.Asset(name);
        Pointonium p = gem.AddComponent<Pointonium>();
        p.sprite = Make("sprite", null, gem).AddComponent<tk2dSprite>();
        p.multiplierValue = value;
        return gem;
    }

    static void BuildPickUpPrefabs()
    {
        // The blast is a trigger sphere of radius 4. DotKillData shares the same Nuke KillCounter,
        // so DestroyObjectAfterElapsedTime sees that counter and raises "weaponFinished" when it
        // destroys the blast after 0.5 s.
        GameObject explosion = Engine.Asset("NukeExplosion");
        KillCounter counter = explosion.AddComponent<KillCounter>();
        counter.counterType = WeaponCounterType.Nuke;
        SphereCollider blast = explosion.AddComponent<SphereCollider>();
        blast.isTrigger = true;
        blast.radius = 4f;
        explosion.AddComponent<DotKillData>().killCounter = counter;
        explosion.AddComponent<DestroyObjectAfterElapsedTime>().timeToLive = 0.5f;

        NukePickUpPrefab = PickUpPrefab<NukePickUp>("NukePickUp", WeaponCounterType.Nuke);
        NukePickUpPrefab.GetComponent<NukePickUp>().nukeExplosionPrefab = explosion;
        SlowMoPickUpPrefab = PickUpPrefab<SlowMoPickUp>("SlowMoPickUp", WeaponCounterType.Nuke);

        PickUpMonitorPrefab = Engine.Asset("PickUpMonitor");
        PickUpManager manager = PickUpMonitorPrefab.AddComponent<PickUpManager>();
        manager.numberOfPickUps = 2;
        manager.validPickUpPrefabs = new List<GameObject> { NukePickUpPrefab, SlowMoPickUpPrefab };
        // There is one probability per valid pick-up, with both lists holding two entries in the
        // same order.
        manager.probabilities = new List<int> { 2, 1 };
        manager.replacementPickUpPrefabs = new List<GameObject> { NukePickUpPrefab };
    }

    /// <summary>
    /// The "pickUp" tag is what Program.Tilt searches for. CapMovementController gives the pick-up
    /// a random heading and reflects that heading off the "worldBounds" edges.
    /// </summary>
    static GameObject PickUpPrefab<T>(string name, WeaponCounterType type) where T : PickUp
    {
        GameObject pickUp = Engine.Asset(name);
        pickUp.tag = "pickUp";
        pickUp.AddComponent<SphereCollider>().radius = 0.5f;
        pickUp.AddComponent<CapMovementController>();
        pickUp.AddComponent<T>().pickUpType = type;
        return pickUp;
    }

    static void BuildPlayerPrefabs()
    {
        SmokePrefab = Engine.Asset("Smoke");
        ReticlePrefab = Engine.Asset("TiltReticle");
        PlayerDeathPrefab = Engine.Asset("PlayerDeath");

        RevivalTargetPrefab = Engine.Asset("RevivalTarget");
        RevivalTarget target = RevivalTargetPrefab.AddComponent<RevivalTarget>();
        // Of the four child objects, only reviveTarget is left active. The text pop-out child is
        // also kept inactive.
        target.reviveSequencer = Make("reviveSequencer", null, RevivalTargetPrefab);
        target.bonusSequencer = Make("bonusSequencer", null, RevivalTargetPrefab);
        target.reviveTarget = Make("reviveTarget", null, RevivalTargetPrefab);
        target.bonusTarget = Make("bonusTarget", null, RevivalTargetPrefab);
        target.reviveSequencer.SetActive(false);
        target.bonusSequencer.SetActive(false);
        target.bonusTarget.SetActive(false);
        target.textPopOutPrefab = Make("textPopOut", null, RevivalTargetPrefab);
        target.textPopOutPrefab.AddComponent<tk2dTextMesh>();
        target.textPopOutPrefab.SetActive(false);
        target.bonus10Prefab = Engine.Asset("Bonus10");
        target.bonus20Prefab = Engine.Asset("Bonus20");
        target.bonus30Prefab = Engine.Asset("Bonus30");
    }

    static void BuildResources()
    {
        AwardManagerPrefab = Engine.Asset("AwardManager");
        AwardManager awards = AwardManagerPrefab.AddComponent<AwardManager>();
        List<AwardManager.TierData> tiers = new List<AwardManager.TierData>();
        // Each game type gets one TierStatusComponent, two tiers and three awards. Tier 2 unlocks
        // LaserMace, and tiers are named like "Classic tier 1".
        foreach (GameType gt in new[] { GameType.Classic, GameType.CodeRed })
        {
            AwardManagerPrefab.AddComponent<TierStatusComponent>().gameType = gt;
            for (int level = 1; level <= 2; level++)
            {
                tiers.Add(new AwardManager.TierData { gameType = gt, level = level, name = gt + " tier " + level, unlocks = level == 2 ? UnlockWeaponType.LaserMace : UnlockWeaponType.None });
            }
            bool classic = gt == GameType.Classic;
            // Classic uses ids 12, 16 and AwardID.COMBO (100), with the combo award needing 10.
            // CodeRed uses ids 43, 31 and 22, each with a maximum of 1.
            Award(gt, classic ? 12 : 43, classic ? "Score over 25,000" : "Score over 1,000,000", 1);
            Award(gt, classic ? 16 : 31, classic ? "Score 250,000" : "Score 2,000,000", 1);
            Award(gt, classic ? AwardID.COMBO : 22, classic ? "Combo" : "Combo of 100", classic ? 10 : 1);
        }
        awards.tierLevels = tiers.ToArray();
        // This is the key that Resources.Load asks for when it wants the award manager.
        Engine.AddResource("gdata/AwardManager", AwardManagerPrefab);

        // ScreenPrefab has already registered this screen as "GameUI/UI_GameOver". The labels are
        // children named after their role.
        GameOverScreenPrefab = ScreenPrefab("UI_GameOver");
        GameOverScreenData data = GameOverScreenPrefab.AddComponent<GameOverScreenData>();
        data.scoreLabel = Label(GameOverScreenPrefab, "score");
        data.multiplierLabel = Label(GameOverScreenPrefab, "multiplier");
        data.timeLabel = Label(GameOverScreenPrefab, "time");
        data.model = GameOverScreenPrefab.AddComponent<LeaderboardModel>();

        // The award screen is reachable only as the resource "GameUI/UI_AwardScreen".
        // Program.ScreenShown looks for its "(Clone)".
        GameObject awardScreen = ScreenPrefab("UI_AwardScreen");
        AwardScreenLogic logic = awardScreen.AddComponent<AwardScreenLogic>();
        logic.tierLabel = Label(awardScreen, "tier");
        logic.tierNameLabel = Label(awardScreen, "tierName");
        logic.nextWeaponLabel = Label(awardScreen, "nextWeapon");
        logic.totalProgressLabel = Label(awardScreen, "totalProgress");
        logic.nextWeaponContainer = Make("nextWeaponContainer", null, awardScreen);

        Engine.AddResource("GameUI/LoadingPrefab", ScreenPrefab("LoadingPrefab"));
    }

    /// <summary>
    /// The object name and androidID are built from the game type and id. For example, Classic with
    /// id 12 gives "Classic_12" and "award_Classic_12". progressBased is true only when maxProgress
    /// is above 1, which here means only the Classic combo award.
    /// </summary>
    static void Award(GameType gt, int id, string name, int maxProgress)
    {
        GameObject award = Make(gt + "_" + id, null, AwardManagerPrefab);
        AwardDataComponent data = award.AddComponent<AwardDataComponent>();
        data.id = id;
        data.awardName = name;
        data.gameType = gt;
        data.tier = 1;
        data.androidID = "award_" + gt + "_" + id;
        data.progressBased = maxProgress > 1;
        data.maxProgress = maxProgress;
        award.AddComponent<AwardListener>();
    }

    /// <summary>
    /// The screen is registered under "GameUI/" plus its name, so callers only add their own
    /// components.
    /// </summary>
    public static GameObject ScreenPrefab(string name)
    {
        GameObject screen = Engine.Asset(name);
        screen.AddComponent<GameScreen>();
        Engine.AddResource("GameUI/" + name, screen);
        return screen;
    }

    public static UILabel Label(GameObject parent, string name)
    {
        return Make(name, null, parent).AddComponent<UILabel>();
    }

    /// <summary>The objects the game scene holds.</summary>
    static void Build(GameType gameType)
    {
        // The MainCamera tag is set, and the white-flash sprite lives on a child of the camera.
        GameObject cam = Make("Main Camera", "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraShakeEffects>();
        cam.AddComponent<CameraWhiteFlash>().whiteSprite = Make("whiteFlash", null, cam).AddComponent<tk2dSprite>();
        cam.AddComponent<SloMotionHandler>();

        // Scaling by ArenaSize gives a 16 by 10 arena. The "worldBounds" tag lets
        // CapMovementController find this boundary in Start.
        GameObject bounds = Make("worldBounds", "worldBounds");
        bounds.AddComponent<WorldBoundary>();
        bounds.transform.localScale = ArenaSize;

        // The trigger radius matches playerRadius (0.5). CollisionResolver.IsTouching counts a
        // touch when the centres are closer than a dot's enemyRadius plus 0.5.
        GameObject player = Make("Player", "Player");
        SphereCollider body = player.AddComponent<SphereCollider>();
        body.radius = 0.5f;
        body.isTrigger = true;
        player.AddComponent<PlayerColliderControl>();
        PlayerControl control = player.AddComponent<PlayerControl>();
        control.playerRadius = 0.5f;
        control.crashTime = 3f;
        control.playeDeathPrefab = PlayerDeathPrefab;
        control.smokePrefab = SmokePrefab;
        control.tiltTargetReticlePrefab = ReticlePrefab;
        control.endGameTargetPrefab = RevivalTargetPrefab;

        GameObject controller = Make("GameController", "GameController");
        // The controller holds prefabs for the wave spawner and the pick-up monitor, not instances
        // of them.
        GameFlowControl flow = controller.AddComponent<GameFlowControl>();
        flow.gameType = gameType;
        flow.waveSpawnersPrefab = WaveSpawnerPrefab;
        flow.pickUpMonitorPrefab = PickUpMonitorPrefab;

        // Signed in before the score keeper asks for its leaderboard; built by the first load only,
        // as it keeps itself across loads.
        if (GameObject.FindGameObjectWithTag("socialGamingManager") == null)
            Make("SocialGamingManager", "socialGamingManager").AddComponent<SocialGamingManager>();
        // Program finds this object by its "scoreKeeper" tag. Classic submits to the Classic
        // leaderboard, and any other game type submits to CodeRed.
        GameObject scoreKeeper = Make("scoreKeeper", "scoreKeeper");
        scoreKeeper.AddComponent<LeaderboardModel>().gameTypeLeaderboard = gameType;
        scoreKeeper.AddComponent<ScoreData>().leaderboardToSubmitTo = gameType == GameType.Classic ? GameLeaderboard.Classic : GameLeaderboard.CodeRed;

        Make("ComboMonitor", null).AddComponent<ComboMonitor>();
        // Building it here means its Awake sets CollisionResolver.Instance, so the getter does not
        // create a second one on first use.
        Make("CollisionResolver", null).AddComponent<CollisionResolver>();
        Make("PauseTrigger", "pauseTrigger").AddComponent<PauseManager>();

        ObjectPool pool = Make("ObjectPool", null).AddComponent<ObjectPool>();
        // CollisionResolver.ShowDeathEffect takes death effects from this pool by name, and
        // ReleaseEnemyDot returns dots to it.
        pool.objectPrefabs = new List<GameObject> { DotPrefab, DotDeathPrefab, GemPrefab, LargeGemPrefab };
    }
}
