using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Boss Spawn Handler")]
public class BossSpawnHandler : MonoBehaviour 
{
    public List<GameObject> spawnLocations;

    /// <summary>
    /// Raised in Start, lowered in OnDestroy and clamped at zero, so an object destroyed before its
    /// Start cannot push the count below zero.
    /// </summary>
    public static int BOSS_COUNT = 0;

	void Start () 
    {
        BOSS_COUNT += 1;

        if (spawnLocations.Count > 0)
        {
            // The int overload excludes its maximum, so it picks any index from 0 to Count-1. The
            // chosen position then has its z forced to 0.
            int randomSpawnLocation = Random.Range(0, spawnLocations.Count);

            Vector3 spawnPos = spawnLocations[randomSpawnLocation].transform.position;
            spawnPos.z = 0.0f;

            gameObject.transform.position = spawnPos;
        }
	}

    void OnDestroy()
    {
        BOSS_COUNT -= 1;
        if (BOSS_COUNT < 0)
        {
            BOSS_COUNT = 0;
        }
    }

    void Update()
    {
    }
}
