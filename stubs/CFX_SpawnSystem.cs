// Stand-in for the effects pack's pool: hands out free clones of a prefab, making one when none is free.
using System.Collections.Generic;
using UnityEngine;

public class CFX_SpawnSystem
{
	private static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject GetNextObject(GameObject sourceObj, bool activateObject = true)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(sourceObj, out pool))
			pools[sourceObj] = pool = new List<GameObject>();
		pool.RemoveAll(clone => !clone);

		GameObject obj = pool.Find(clone => !clone.activeSelf);
		if (obj == null)
		{
			obj = Object.Instantiate(sourceObj) as GameObject;
			pool.Add(obj);
		}
		if (activateObject)
			obj.SetActive(true);
		return obj;
	}
}
