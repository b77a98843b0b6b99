// Stand-in for the Unity-community ObjectPool script (with the game's ObjectAlreadyPooled): reuses inactive copies of named prefabs.
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    // The prefabs the pool hands out, found by name; the scene (the host) fills this.
    public List<GameObject> objectPrefabs = new List<GameObject>();

    // object name -> the inactive objects kept for it.
    readonly Dictionary<string, List<GameObject>> _pooledObjects = new Dictionary<string, List<GameObject>>();

    static ObjectPool()
    {
        Engine.Resetting += () => instance = null;
    }

    void Awake()
    {
        instance = this;
    }

    // An active object of the prefab named objectType: one taken from the pool, else (unless
    // onlyPooled) a new copy of the prefab named objectType; null when there is neither.
    public GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        List<GameObject> pooled;
        if (_pooledObjects.TryGetValue(objectType, out pooled))
        {
            while (pooled.Count > 0)
            {
                GameObject obj = pooled[pooled.Count - 1];
                pooled.RemoveAt(pooled.Count - 1);
                if (obj == null)
                {
                    // Destroyed while pooled.
                    continue;
                }
                obj.transform.parent = null;
                obj.SetActive(true);
                return obj;
            }
        }
        if (onlyPooled)
        {
            return null;
        }
        GameObject prefab = objectPrefabs.Find(p => p != null && p.name == objectType);
        if (prefab == null)
        {
            return null;
        }
        GameObject copy = (GameObject)Instantiate(prefab);
        copy.name = objectType;
        return copy;
    }

    // Deactivates obj and keeps it, under the pool, for the type named obj.name.
    public void PoolObject(GameObject obj)
    {
        if (ObjectAlreadyPooled(obj))
        {
            return;
        }
        obj.SetActive(false);
        obj.transform.parent = transform;
        List<GameObject> pooled;
        if (!_pooledObjects.TryGetValue(obj.name, out pooled))
        {
            pooled = new List<GameObject>();
            _pooledObjects[obj.name] = pooled;
        }
        pooled.Add(obj);
    }

    public bool ObjectAlreadyPooled(GameObject obj)
    {
        foreach (List<GameObject> pooled in _pooledObjects.Values)
        {
            if (pooled.Contains(obj))
            {
                return true;
            }
        }
        return false;
    }
}
