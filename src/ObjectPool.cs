using System.Collections.Generic;
using UnityEngine;

// Pool of prefab clones. New hands out an inactive object; Store is called from each OnDisable.
[System.Serializable]
public class ObjectPool<T> where T : Component
{
	public T prefab;
	private readonly List<T> stored = new List<T>();

	public T New()
	{
		while (stored.Count > 0)
		{
			T obj = stored[stored.Count - 1];
			stored.RemoveAt(stored.Count - 1);
			if (obj != null)
			{
				return obj;
			}
		}
		T clone = Object.Instantiate(prefab);
		// Wakes the clone as an active prefab would; its OnDisable stores it, so take it back out.
		clone.gameObject.SetActive(true);
		clone.gameObject.SetActive(false);
		stored.Remove(clone);
		return clone;
	}

	public void Store(T obj)
	{
		if (obj != null && !stored.Contains(obj))
		{
			stored.Add(obj);
		}
	}
}
