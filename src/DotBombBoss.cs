/*
 * Runs a timed bomb boss. If timeToLive runs out first, it plays its death effect, bursts enemy
 * dots outward from the markers and removes itself. OnBossDefeated, sent by BossCore once the weak
 * points are gone, instead spawns a nuke explosion, records the defuse award, broadcasts
 * dotBombDefeated and plays the death effect. After a defeat, removal is left to BossCore.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class DotBombBoss : MonoBehaviour
{
    public GameObject deathPrefab;
    public GameObject nukeExplosionPrefab;
    public List<GameObject> dotSpawnMarkers;

    public float timeToLive = 3.0f;
    public float explosionForce = 40.0f;
    public float explosionRadius = 2.0f;

    float timeLeft;

    void Start()
    {
        timeLeft = timeToLive;
    }

    void Update()
    {
        // With the default of 3, the bomb goes off on the first frame at least 3 TimeManager
        // seconds after Start.
        timeLeft -= TimeManager.deltaTime;

        if (timeLeft <= 0.0f)
        {
            ShowDeathAnim();
            SpawnDotsOnCrate();

            Destroy(gameObject);
        }
    }

    public void OnBossDefeated()
    {
        SpawnBonus();
        ShowDeathAnim();
    }

    void SpawnDotsOnCrate()
    {
        EventManager.Instance.PostEvent("boss/dot_bomb/detonates", EventAction.PlaySound, gameObject);

        foreach (var marker in dotSpawnMarkers)
        {
            var newDot = EnemyDotAI.CreateEnemyDotWithPhysics(marker.transform.position);
            if (newDot == null)
            {
                // Stops at the first dot that fails to spawn and skips the remaining markers.
                return;
            }

            var dotAI = newDot.GetComponent<EnemyDotAI>();
            dotAI.disableBounceMovement = true;

            var dotPhysics = newDot.GetComponent<PhysicsDotBehavior>();
            // The force is centred on the bomb and applied before the switch to the physics state.
            dotPhysics.AddExplosionForce(explosionForce, gameObject.transform.position, explosionRadius);

            dotAI.ChangeToState("PhysicsDotBehavior");
        }
    }

    void SpawnBonus()
    {
        EventManager.Instance.PostEvent("boss/dot_bomb/defused", EventAction.PlaySound, gameObject);
        Instantiate(nukeExplosionPrefab, gameObject.transform.position, Quaternion.identity);
        AwardListener.UpdateAwardProgressWithDelta(OpenIABAwards.DEFUSE_DOTBOMB, 1);
        Messenger.Invoke("dotBombDefeated");
    }

    void ShowDeathAnim()
    {
        Instantiate(deathPrefab, gameObject.transform.position, Quaternion.identity);
    }
}
