/*
 * Three static collections connect the two calls. CreatePooled records the prefab of each copy it
 * instantiates. DestroyPooled looks that prefab up, deactivates the copy, pushes it onto the
 * prefab's stack and marks it as pooled. CreatePooled then pops from that stack before it
 * instantiates anything new. The delayed overload creates one hidden, scene-persistent
 * ObjectPoolManager on first use, only so that it has something to run its wait coroutine on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reuses copies of prefabs instead of creating and destroying them. A returned copy is
/// deactivated (so its OnDisable runs) and handed out again for the same prefab. Copies destroyed
/// outside the pool, for example by a scene load, are skipped.
/// </summary>
public class ObjectPoolManager : MonoBehaviour
{
	private static Dictionary<GameObject, Stack<GameObject>> _pools = new Dictionary<GameObject, Stack<GameObject>>(ReferenceEqualityComparer.Instance);
	private static Dictionary<GameObject, GameObject> _prefabOfCopy = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
	/// <summary>
	/// Marks the copies that are sitting in a stack, so a second DestroyPooled of the same copy
	/// returns early instead of pushing it twice.
	/// </summary>
	private static HashSet<GameObject> _pooled = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
	private static ObjectPoolManager _instance;

	public static GameObject CreatePooled(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		Stack<GameObject> pool;
		if (_pools.TryGetValue(prefab, out pool))
		{
			while (pool.Count > 0)
			{
				GameObject pooled = pool.Pop();
				// The copy is removed from the pooled set before the null check, so copies that
				// were destroyed while pooled are also dropped from it.
				_pooled.Remove(pooled);
				if (pooled == null)
					continue;

				pooled.transform.parent = null;
				pooled.transform.position = position;
				pooled.transform.rotation = rotation;
				pooled.transform.localScale = prefab.transform.localScale;
				pooled.name = prefab.name + "(Clone)";
				pooled.SetActive(true);
				return pooled;
			}
		}

		GameObject created = (GameObject)Instantiate(prefab, position, rotation);
		_prefabOfCopy[created] = prefab;
		return created;
	}

	public static void DestroyPooled(GameObject obj)
	{
		if (obj == null || _pooled.Contains(obj))
			return;

		GameObject prefab;
		// An object that CreatePooled never instantiated has no prefab entry and is destroyed
		// outright instead of being pooled.
		if (!_prefabOfCopy.TryGetValue(obj, out prefab))
		{
			Destroy(obj);
			return;
		}

		obj.SetActive(false);
		Stack<GameObject> pool;
		if (!_pools.TryGetValue(prefab, out pool))
		{
			pool = new Stack<GameObject>();
			_pools[prefab] = pool;
		}
		pool.Push(obj);
		_pooled.Add(obj);
	}

	public static void DestroyPooled(GameObject obj, float delay)
	{
		if (_instance == null)
		{
			GameObject holder = new GameObject("ObjectPoolManager");
			DontDestroyOnLoad(holder);
			_instance = holder.AddComponent<ObjectPoolManager>();
		}
		_instance.StartCoroutine(DestroyPooledLater(obj, delay));
	}

	private static IEnumerator DestroyPooledLater(GameObject obj, float delay)
	{
		yield return new WaitForSeconds(delay);
		DestroyPooled(obj);
	}
}
