// Stand-in for the Spawner object pool (Spawner, ObjectCache). Register notes a prefab and how many
// copies it wants (registering it again adds to its count); Init makes the copies, inactive; Spawn
// activates a free copy, or with Recycle takes back the one longest in use, and a prefab never
// registered gets a fresh Instantiate; Disable hands a copy back, inactive. Init works in the
// background, as its callers wait for finishedSpawnerInit.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectCache
{
	public enum Type { Recycle }

	public GameObject prefab;
	public int count;
	public Type type;
	public List<GameObject> free = new List<GameObject>();
	public List<GameObject> inUse = new List<GameObject>();   // oldest first
}

public static class Spawner
{
	public static bool finishedSpawnerInit;
	static Dictionary<GameObject, ObjectCache> caches = new Dictionary<GameObject, ObjectCache>();
	static Dictionary<GameObject, ObjectCache> owners = new Dictionary<GameObject, ObjectCache>();

	public static void Register(GameObject prefab, int count, ObjectCache.Type type)
	{
		ObjectCache cache;
		if (!caches.TryGetValue(prefab, out cache))
			caches[prefab] = cache = new ObjectCache { prefab = prefab, type = type };
		cache.count += count;
	}

	class Runner : MonoBehaviour { }

	public static void Init()
	{
		finishedSpawnerInit = false;
		new GameObject("Spawner").AddComponent<Runner>().StartCoroutine(MakeCopies());
	}

	static IEnumerator MakeCopies()
	{
		yield return null;
		foreach (ObjectCache cache in caches.Values)
		{
			while (cache.free.Count + cache.inUse.Count < cache.count)
			{
				GameObject copy = (GameObject)Object.Instantiate(cache.prefab);
				copy.SetActive(false);
				cache.free.Add(copy);
				owners[copy] = cache;
			}
		}
		finishedSpawnerInit = true;
	}

	public static GameObject Spawn(GameObject prefab)
	{
		ObjectCache cache;
		if (!caches.TryGetValue(prefab, out cache) || cache.free.Count + cache.inUse.Count == 0)
			return (GameObject)Object.Instantiate(prefab);
		GameObject copy;
		if (cache.free.Count > 0)
		{
			copy = cache.free[0];
			cache.free.RemoveAt(0);
		}
		else
		{
			copy = cache.inUse[0];
			cache.inUse.RemoveAt(0);
			copy.SetActive(false);
		}
		cache.inUse.Add(copy);
		copy.SetActive(true);
		return copy;
	}

	public static void Disable(GameObject obj)
	{
		ObjectCache cache;
		if (owners.TryGetValue(obj, out cache) && cache.inUse.Remove(obj))
			cache.free.Add(obj);
		obj.SetActive(false);
	}

	// For tests that run the game more than once in one process: forget every cache and copy.
	public static void Reset()
	{
		caches.Clear();
		owners.Clear();
		finishedSpawnerInit = false;
	}
}
