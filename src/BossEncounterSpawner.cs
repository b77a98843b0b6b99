/*
 * Plays the boss introduction and spawns the boss encounter through a timed state machine, then
 * removes itself. Start creates the intro prefab. Update counts timeLeft down through fadeIn,
 * dramaticPause, dramaticPause2, fadeOut and bossIntro, and each stage reloads timeLeft with its
 * own duration. The game freezes part way into fadeIn. At the end of dramaticPause the board is
 * cleared, the boss prefab is spawned, and the boss music starts with an iris spotlight on the
 * player. The final stage unfreezes the game and destroys this object. With default values, the
 * stages before bossIntro take 2 + 1 + 1 + 2 = 6 seconds.
 */
using UnityEngine;
using Fabric;


[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Boss Encounter Spawner")]
public class BossEncounterSpawner : MonoBehaviour {

    /// <summary>
    /// Seconds into fadeIn before the freeze. The default 1 is below fadeInTime's default 2, so the
    /// freeze lands inside fadeIn. A value above fadeInTime never freezes, because this countdown
    /// only runs during fadeIn.
    /// </summary>
    public float timeTilFreeze = 1.0f;
    public float fadeInTime = 2.0f;
    public float dramaticPauseTime = 1.0f;
    public float spotLightTime = 1.0f;
    public float irisOutTime = 2.0f;
	
    public GameObject bossIntroPrefab;
    public GameObject bossEncounterPrefab;

    public float bossIntroTime;

    /// <summary>
    /// Shared stage countdown, reset at each transition; any overshoot from the previous stage is
    /// dropped.
    /// </summary>
    private float timeLeft = 2.0f;

    private EncounterState state;

    private PlayerControl plr;

    /// <summary>
    /// IrisZoom on the main camera, fetched in Start and driven by the spotlight helpers.
    /// </summary>
    IrisZoom zoomer;
    float timeTilFreezeLeft;
    bool frozen;

    GameObject bossIntro;

    void Start()
    {
        frozen = false;
        timeTilFreezeLeft = timeTilFreeze;

        zoomer = Camera.main.GetComponent<IrisZoom>();

        state = EncounterState.fadeIn;
        plr = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

        bossIntro = Instantiate(bossIntroPrefab) as GameObject;
		
		timeLeft = fadeInTime;
    }
	
	void Update () {
		// The stage timer uses Time.deltaTime, while the freeze countdown uses
		// TimeManager.deltaTime. The stages rely on this clock continuing after
		// TimeManager.timeScale is set to 0 below.
		timeLeft -= Time.deltaTime;
		
		//Freeze everything after a few seconds
		//FADE IN
        if (state == EncounterState.fadeIn)
        {
            timeTilFreezeLeft -= TimeManager.deltaTime;

            if (timeTilFreezeLeft<=0.0f && !frozen)
            {
                // The frozen flag stops the freeze from being repeated on later frames of fadeIn.
                frozen = true;
                TimeManager.timeScale = 0.0f;
                Freezer.FreezeAll();
            }

			if (timeLeft <= 0.0f)
			{
                timeLeft = dramaticPauseTime;
                state = EncounterState.dramaticPause;
			}
        }
        else if (state == EncounterState.dramaticPause)
        {
            if (timeLeft <= 0.0f)
            {
                // The intro visuals are removed before the board is cleared and the boss spawns.
                Destroy(bossIntro);

                state = EncounterState.dramaticPause2;
				
				timeLeft = spotLightTime;
				
				// SpawnBoss clears the board first, so the spotlight and music start on the fresh
				// encounter.
				SpawnBoss();

				ShowSpotLight();

                EventManager.Instance.SetParameter("music/all_themes", "BossVolume", 1.0f);
                EventManager.Instance.PostEvent("music/boss_theme", EventAction.PlaySound, plr.gameObject);



            }
        }
        else if (state == EncounterState.dramaticPause2)
        {
            if (timeLeft <= 0.0f)
            {
                state = EncounterState.fadeOut;

                timeLeft = irisOutTime;

                GrowSpotLight();
            }
        }
        else if (state == EncounterState.fadeOut)
        {
            if (timeLeft <= 0.0f)
            {
                timeLeft = bossIntroTime;

                state = EncounterState.bossIntro;

                DisableSpotlight();
            }
		}
        else if (state == EncounterState.bossIntro)
        {
            if (timeLeft <= 0.0f)
            {
                // Reverses the freeze from fadeIn and restores TimeManager.timeScale to 1.
                Freezer.UnfreezeAll();

                TimeManager.timeScale = 1.0f;

                Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(0.5f);

                // Destroying the spawner ends the state machine, so each spawner runs only once.
                Destroy(gameObject);
            }
        }
	}

    void GrowSpotLight()
    {   
        // The first value, 0.5, matches the last value ShowSpotLight animates to, so the iris
        // continues outward over irisOutTime.
        zoomer.AnimateZoom(0.5f, 30.0f, irisOutTime, iTween.EaseType.easeOutCubic);
    }

    void ShowSpotLight()
    {
        zoomer.enabled = true;

        zoomer.irisCenter = plr.gameObject.transform.position;
        zoomer.irisSize = 0.0f;

        // Opens the iris at the player's position over half of spotLightTime, which is 0.5 seconds
        // for the default 1.
        zoomer.AnimateZoom(0.01f, 0.5f, spotLightTime / 2.0f, iTween.EaseType.easeOutElastic);
    }

    void DisableSpotlight()
    {
        zoomer.enabled = false;
    }

	void SpawnBoss()
	{
        // Clears pickups, dots, mini bosses and player buffs, in that order, before the encounter
        // prefab is instantiated.
        ClearPickUps();
		ClearDots();
        ClearMiniBosses();
		ClearPlayerBuffs();
		Instantiate(bossEncounterPrefab);
	}

    void ClearPickUps()
    {
        // clear pickups first
        GameObject[] pickupObjects = GameObject.FindGameObjectsWithTag("pickUp");
        foreach (GameObject pickupObject in pickupObjects)
        {
            PickUp pickUpScript = pickupObject.GetComponent<PickUp>();
            if (pickUpScript != null)
            {
                // Only tagged objects that have a PickUp component are popped; others are left
                // alone.
                pickUpScript.Pop();
            }
        }
    }

	/// <summary>
	/// Static so that BossCore can reuse it on defeat; needs CollisionResolver.Instance to exist.
	/// </summary>
	public static void ClearDots()
	{
		// retrieve bounce handler
		CollisionResolver bounceHandler = CollisionResolver.Instance;

        bounceHandler.ClearAllEnemies();

        GameFlowControl.ClearWaveSpawners();
	}

    void ClearMiniBosses()
    {
        // Every object tagged boss is destroyed, including any boss already present.
        GameObject[] miniBosses = GameObject.FindGameObjectsWithTag("boss");
        foreach (GameObject miniBoss in miniBosses)
        {
            Destroy(miniBoss);
        }
    }

    void ClearPlayerBuffs()
    {   
        MaceWeapon.CleanUpAllMaces();

        GameObject[] marks = GameObject.FindGameObjectsWithTag("marknexecute");
        bool anyMarks = marks.Length > 0;

        for (int i = 0; i < marks.Length; ++i)
        {
            MarknExecuteManager markManager = marks[i].GetComponent<MarknExecuteManager>();
            // Each object tagged marknexecute must carry a MarknExecuteManager.
            markManager.CleanUp();
        }

        // The freeze is reapplied only when marks or lasers were cleaned up, which keeps the
        // encounter frozen until the bossIntro stage unfreezes it.
        if (anyMarks == true)
        {
            TimeManager.timeScale = 0.0f;
            Freezer.FreezeAll();
        }

        StickyShield.CleanUpStickyShields();

        AtomicShield.CleanUpAtomicShields();

		GameObject[] lasers = GameObject.FindGameObjectsWithTag("spacelaser");
		bool anyLasers = lasers.Length > 0;
		 for (int i = 0; i < lasers.Length; ++i)
		 {
		 	// Each object tagged spacelaser must carry a PlanetCrackerManager.
		 	PlanetCrackerManager laserManager = lasers[i].GetComponent<PlanetCrackerManager>();
		 	laserManager.CleanUp();
		 }

        if (anyLasers== true)
        {
		    TimeManager.timeScale = 0.0f;
		    Freezer.FreezeAll();
        }

        BrimstoneRoller.CleanUpAllBrimstones();

        Messenger.Invoke("cancelAllDualLasers");

        CinematicFilter.SetCinematicFilter(false);
    }
}
