/*
 * Marks a point the player touches to damage a boss. BossCore.Start supplies the core through
 * SetBossCore, which must happen before any trigger. On the first touch by a living player, it
 * activates its death sequencer, reports to the core, and disarms its dependent objects and sets
 * them to expire.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Weak Point")]
public class BossWeakpoint : MonoBehaviour {

    public GameObject weakpointDeathSequencer;
    public List<GameObject> dependentObjects;
    public float deathDuration;

    BossCore core;
    /// <summary>
    /// Set on the first valid hit, so later trigger entries are ignored.
    /// </summary>
    bool hit;

    void Start () 
    {
    }

    void Update () 
    {
    }

    public void SetBossCore(BossCore _core)
    {
        core = _core;
    }

	void OnTriggerEnter (Collider other) 
    {
        if (other.gameObject.CompareTag("Player") && !hit && other.gameObject.GetComponent<PlayerControl>().IsAlive())
        {
            if (weakpointDeathSequencer != null)
            {
                weakpointDeathSequencer.SetActive(true);
            }

            // BossCore destroys this object here, but Unity defers destruction to the end of the
            // frame, so the lines after this still run.
            core.OnWeakpointDeath(gameObject);

            hit = true;

            KillDependents();
        }
	}

    void KillDependents()
    {
        if (dependentObjects != null)
        {
            foreach (var dep in dependentObjects)
            {
                var killCollider = dep.GetComponent<KillPlayerCollider>();

                if (killCollider != null)
                {
                    killCollider.enabled = false;
                }

                // GetComponentsInChildren also returns components on dep itself, but it skips
                // inactive children.
                var childColliders = dep.GetComponentsInChildren<KillPlayerCollider>();
                foreach (var childCol in childColliders)
                {
                    childCol.enabled = false;
                }
 
                // Each dependent is destroyed deathDuration seconds later by the added timer.
                var timer = dep.AddComponent<DestroyObjectAfterElapsedTime>();
                timer.timeToLive = deathDuration;
            }

            // Clearing the list makes a repeat call do nothing.
            dependentObjects.Clear();
        }
    }
}
