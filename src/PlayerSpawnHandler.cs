/*
 * On enable, moves the object tagged Player to a random spawn location at z = 0, then destroys
 * this handler's GameObject; with no locations it does nothing and stays.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("SYVEVO/Tilt to Live 2/Boss/Player Spawn Handler")]
public class PlayerSpawnHandler : MonoBehaviour
{
    public List<GameObject> spawnLocations;
    
    void OnEnable()
    {
       if ( spawnLocations.Count > 0 )
       {
           GameObject player = GameObject.FindGameObjectWithTag("Player");
           // Integer Random.Range excludes the upper bound, so the index is always valid.
           int index = Random.Range(0, spawnLocations.Count);
           Vector3 pos = spawnLocations[index].transform.position;
           pos.z = 0f;
           player.transform.position = pos;
           Destroy ( gameObject );
        }
    }
}
