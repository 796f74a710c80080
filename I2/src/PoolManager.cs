/*
 * Keeps named pools of inactive copies of a prefab under this object, so list entries can be
 * reused instead of made for each display. Awake makes each pool's first copies. GetPooledObject
 * activates and returns a free copy, or makes one more when none is free. ClearPool deactivates a
 * pool's copies and moves them back under the manager. An entry counts as free exactly when it is
 * inactive, so callers must not deactivate an entry they still use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of list entries made from a prefab each: GetPooledObject hands out a free entry (made when
/// none is free), ClearPool frees all the entries of a pool.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager instance;

    [Serializable]
    public class Pool
    {
        public string name;
        public GameObject prefab;
        public int amount;
    }

    public List<Pool> pools = new List<Pool>();

    private readonly Dictionary<string, List<GameObject>> pooledObjects = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        // Only pools in the list when Awake runs get a list here; for a pool appended later,
        // GetPooledObject on its name throws KeyNotFoundException.
        foreach (Pool pool in pools)
        {
            pooledObjects[pool.name] = new List<GameObject>();
            for (int i = 0; i < pool.amount; i++)
                pooledObjects[pool.name].Add(NewObject(pool));
        }
    }

    private GameObject NewObject(Pool pool)
    {
        GameObject pooled = Instantiate(pool.prefab, transform);
        pooled.SetActive(false);
        return pooled;
    }

    public GameObject GetPooledObject(string poolName)
    {
        List<GameObject> pooled = pooledObjects[poolName];
        GameObject free = pooled.Find(o => o != null && !o.activeSelf);
        if (free == null)
        {
            free = NewObject(pools.Find(p => p.name == poolName));
            pooled.Add(free);
        }
        free.SetActive(true);
        return free;
    }

    public void ClearPool(string poolName)
    {
        foreach (GameObject pooled in pooledObjects[poolName])
        {
            if (pooled == null)
                continue;
            pooled.SetActive(false);
            pooled.transform.SetParent(transform, false);
        }
    }
}
