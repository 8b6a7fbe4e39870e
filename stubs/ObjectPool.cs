// Small working replacement for the object-pool plug-in: copies of a prefab are made asleep and
// reused once inactive again; Spawn places a copy and wakes it.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    static List<GameObject> Pool(GameObject prefab)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool))
            pools[prefab] = pool = new List<GameObject>();
        pool.RemoveAll(copy => copy == null);
        return pool;
    }

    static GameObject MakeCopy(GameObject prefab, List<GameObject> pool)
    {
        bool active = prefab.activeSelf;
        prefab.SetActive(false);
        GameObject copy = Object.Instantiate(prefab);
        prefab.SetActive(active);
        pool.Add(copy);
        return copy;
    }

    public static void CreatePool(this GameObject prefab, int initialPoolSize)
    {
        List<GameObject> pool = Pool(prefab);
        while (pool.Count < initialPoolSize) MakeCopy(prefab, pool);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> pool = Pool(prefab);
        GameObject copy = pool.Find(c => !c.activeSelf) ?? MakeCopy(prefab, pool);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        return copy;
    }
}
