// Stand-in for the PoolManager library: named pools that reuse the inactive instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

/// <summary>A pool of that name is made the first time it is asked for.</summary>
public class SpawnPoolsDict
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string poolName]
	{
		get
		{
			SpawnPool pool;
			if (!pools.TryGetValue(poolName, out pool))
				pools[poolName] = pool = new SpawnPool();
			return pool;
		}
	}
}

public class SpawnPool
{
	readonly Dictionary<GameObject, List<GameObject>> instances = new Dictionary<GameObject, List<GameObject>>();

	/// <summary>Reuses an inactive instance of the prefab, or makes one; places and activates it.</summary>
	public GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
	{
		List<GameObject> list;
		if (!instances.TryGetValue(prefab, out list))
			instances[prefab] = list = new List<GameObject>();
		list.RemoveAll(go => go == null);
		GameObject instance = list.Find(go => !go.activeSelf);
		if (instance == null)
		{
			instance = (GameObject)Object.Instantiate(prefab, pos, rot);
			list.Add(instance);
		}
		instance.transform.position = pos;
		instance.transform.rotation = rot;
		instance.SetActive(true);
		return instance;
	}

	public void Despawn(GameObject instance) { instance.SetActive(false); }
}
