/*
 * Tracks a boss's remaining weak points and carries out its defeat. Start hands this core to each
 * BossWeakpoint in the list. A touched weak point calls OnWeakpointDeath, which removes and
 * destroys it, sends OnWeakpointDestroyed to the parent object and tests for defeat. Once the list
 * is empty, a full boss records awards and counters, every boss plays camera effects and sends
 * OnBossDefeated to the parent, and the boss is either destroyed at once or, with a death
 * sequencer assigned, disarmed and then destroyed by Update after deathDuration.
 */
using System.Collections.Generic;
using Fabric;
using UnityEngine;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Boss Core")]
public class BossCore : MonoBehaviour {
    /// <summary>
    /// When set, defeat activates this object and delays destruction by deathDuration instead of
    /// destroying the boss immediately.
    /// </summary>
    public GameObject deathSequencerRootObject;
    /// <summary>
    /// Each entry must carry a BossWeakpoint. Entries are removed as they die, and the boss falls
    /// when the count reaches zero. An empty list never triggers defeat, because the check only
    /// runs from OnWeakpointDeath.
    /// </summary>
    public List<GameObject> weakpoints;
    /// <summary>
    /// Destroyed together with the parent on death; when a death sequence runs, its
    /// KillPlayerCollider and DotCannon children are disarmed first.
    /// </summary>
    public GameObject rootObjectToDestroyOnDeath;
    public float deathDuration;
    /// <summary>
    /// Mini bosses skip the spawn event, awards, combo multiplier and dot clearing, and log their
    /// own defeated event instead.
    /// </summary>
    public bool isMiniBoss;

    /// <summary>
    /// Passed to ScoreData.MultiplyCombo when a full boss is defeated.
    /// </summary>
    public int comboMultiplierValue = 2;
       
    public bool freezeOnDeath= true;

    /// <summary>
    /// Loaded from deathDuration in Start and counted down only while dying is true.
    /// </summary>
    private float deathTimeLeft;
    private bool dying;

    private void Start()
    {
        dying = false;
        deathTimeLeft = deathDuration;

        foreach (GameObject wpn in weakpoints)
        {
            // The GetComponent result is used without a null check, so every list entry needs a
            // BossWeakpoint.
            BossWeakpoint bwp = wpn.GetComponent<BossWeakpoint>();
            bwp.SetBossCore(this);
        }

        if (!isMiniBoss)
        {
            Dictionary<string, string> paramMap = new Dictionary<string, string>();
            // The boss name is read from the parent object, so this component must sit on a child
            // of the boss root.
            paramMap.Add("bossname", transform.parent.gameObject.name);
            SocialGamingManager.logEventWithParameters("boss_reached", paramMap, false);

            Messenger.Invoke("BossSpawned");
        }
    }


    private void Update()
    {
        if (dying == true)
        {
            // Runs only after StartDeathSequence. With deathDuration 2, the parent and root are
            // destroyed on the first frame at least 2 seconds of TimeManager time later.
            deathTimeLeft -= TimeManager.deltaTime;

            if (deathTimeLeft <= 0.0f)
            {
                Object.Destroy(transform.parent.gameObject);
                Object.Destroy(rootObjectToDestroyOnDeath);
            }
        }
    }

    public void OnWeakpointDeath(GameObject weakpoint)
    {
        // Removal must come before the defeat check, which tests for an empty list. An object not
        // in the list leaves the count unchanged.
        weakpoints.Remove(weakpoint);

        Object.Destroy(weakpoint);
        // DontRequireReceiver lets parents without a handler ignore the message; CrateBoss uses it
        // to jolt its crate.
        transform.parent.gameObject.SendMessage("OnWeakpointDestroyed", SendMessageOptions.DontRequireReceiver);

        CheckForBossDefeat();
    }

    private void CheckForBossDefeat()
    {
        if (weakpoints.Count == 0)
        {
            if (!isMiniBoss)
            {
                // Requires an object tagged scoreKeeper that holds ScoreData.
                GameObject.FindGameObjectWithTag("scoreKeeper").GetComponent<ScoreData>().MultiplyCombo(comboMultiplierValue);
                AwardListener.UnlockAward(OpenIABAwards.BEAT_FIRST_BOSS);
                AwardListener.UpdateAwardProgressWithDelta(OpenIABAwards.BEAT_BOSS_IN_NEW_GAME_PLUS, 1);

                AwardListener.UpdateAwardProgressWithDelta(OpenIABAwards.BEAT_ANY_BOSS, 1);

                // Each full boss defeat raises the stored classic_boss_index and red_boss_index
                // counters by one (for example 3 becomes 4), alongside the matching award
                // progress.
                int beatCount = PlayerPrefs.GetInt("classic_boss_index", 0);
                beatCount++;
                PlayerPrefs.SetInt("classic_boss_index", beatCount);
                AwardListener.UpdateAwardProgressWithDelta(OpenIABAwards.BEAT_TEN_BOSSES, 1);

                int redBossCount = PlayerPrefs.GetInt("red_boss_index", 0);
                redBossCount++;
                PlayerPrefs.SetInt("red_boss_index", redBossCount);
                AwardListener.UpdateAwardProgressWithDelta(OpenIABAwards.BEAT_FIVE_BOSS_FIVE_TIMES, 1);

                Messenger.Invoke("dotValueMultipliedPopOut");

                // Removes all enemy dots and wave spawners through the shared static helper.
                BossEncounterSpawner.ClearDots();

                // log event
                Dictionary<string, string> paramMap = new Dictionary<string, string>();
                paramMap.Add("bossname", transform.parent.gameObject.name);
                SocialGamingManager.logEventWithParameters("boss_defeated", paramMap, false);
            }

            if (isMiniBoss)
            {
                // log event
                SocialGamingManager.logEvent("mini_boss_defeated_" + transform.parent.gameObject.name, false);   
            }

            // Effects and the OnBossDefeated message run for both mini and full bosses, and before
            // any destruction.
            StartCameraEffectsForDeath();

			// Sent before destruction, so parent handlers such as CrateBoss and DotBombBoss still
			// spawn from the boss's current position.
			transform.parent.gameObject.SendMessage("OnBossDefeated", SendMessageOptions.DontRequireReceiver);

            if (HasDeathSequence())
            {
                StartDeathSequence();
            }
            else
            {
                // Without a sequencer the boss root goes at once; the extra root is destroyed only
                // when it is assigned.
                Object.Destroy(transform.parent.gameObject);

                if (rootObjectToDestroyOnDeath != null)
                {
                    Object.Destroy(rootObjectToDestroyOnDeath);
                }
            }
        }
    }

    private bool HasDeathSequence()
    {
        return deathSequencerRootObject != null;
    }

    private void StartDeathSequence()
    {
        // Disarming happens before the sequence plays. Disabled DotCannon components stop firing,
        // and KillPlayerCollider components are switched off and deactivated for the whole
        // deathDuration.
        DisableKillingObjects();

        if (deathSequencerRootObject != null)
        {
			deathSequencerRootObject.SetActive(true);
            dying = true;
        }
        else if (rootObjectToDestroyOnDeath != null)
        {
            Object.Destroy(transform.parent.gameObject);
            Object.Destroy(rootObjectToDestroyOnDeath);
        }
    }

    private void StartCameraEffectsForDeath()
    {
        // Needs CameraWhiteFlash and CameraShakeEffects on the main camera.
        Camera.main.GetComponent<CameraWhiteFlash>().FlashWhite(1.0f);
        Camera.main.GetComponent<CameraShakeEffects>().ShakeCamera(0.5f, 1.0f);

        if (freezeOnDeath == true)
        {
            // Setting freezeOnDeath to false skips the one-second freeze but keeps the flash and
            // shake.
            FreezeFrameScript.FreezeGame(1.0f);
        }
    }

    private void DisableKillingObjects()
    {
        if (rootObjectToDestroyOnDeath != null)
        {
            // disable all killing colliders on the root object
            KillPlayerCollider[] kpcArray = rootObjectToDestroyOnDeath.GetComponentsInChildren<KillPlayerCollider>(true);
            foreach (KillPlayerCollider kpc in kpcArray)
            {
                kpc.enabled = false;
                kpc.activated = false;
            }
        }

        // disable all killing colliders on this object
        KillPlayerCollider[] ownColliders = gameObject.GetComponentsInChildren<KillPlayerCollider>(true);
        foreach (KillPlayerCollider killCollider in ownColliders)
        {
            killCollider.enabled = false;
            killCollider.activated = false;
        }

        if (rootObjectToDestroyOnDeath != null)
        {
            // disable all shooters on the root object
            DotCannon[] rootCannons = rootObjectToDestroyOnDeath.GetComponentsInChildren<DotCannon>(true);
            foreach (DotCannon cannon in rootCannons)
            {
                cannon.enabled = false;
            }
        }

        // disable all shooters on this object
        DotCannon[] ownCannons = gameObject.GetComponentsInChildren<DotCannon>(true);
        foreach (DotCannon cannon in ownCannons)
        {
            cannon.enabled = false;
        }
    }
}
