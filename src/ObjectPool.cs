using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of a prefab kept inactive under the pool's transform, so they live as long as the pool.
/// Copies destroyed elsewhere are dropped; a new one is made when none is free.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	public GameObject prefab;
	public int initialCount = 3;

	private List<GameObject> objects = new List<GameObject>();

	private void Awake()
	{
		for(int i = 0; i < initialCount; i++)
		{
			CreateObject().SetActive(false);
		}
	}

	/// <summary>
	/// Returns a free copy, activated.
	/// </summary>
	public GameObject GetObject()
	{
		objects.RemoveAll(IsDestroyed);

		GameObject obj = null;
		foreach(GameObject pooled in objects)
		{
			if(!pooled.activeSelf)
			{
				obj = pooled;
				break;
			}
		}
		if(obj == null)
		{
			obj = CreateObject();
		}
		obj.SetActive(true);
		return obj;
	}

	/// <summary>
	/// Deactivates the object and puts it back under the pool. Null or destroyed is ignored.
	/// </summary>
	public void ReturnObject(GameObject obj)
	{
		if(obj == null)
		{
			return;
		}
		obj.SetActive(false);
		obj.transform.SetParent(transform);
	}

	private GameObject CreateObject()
	{
		GameObject obj = Instantiate(prefab);
		obj.transform.SetParent(transform);
		objects.Add(obj);
		return obj;
	}

	private static bool IsDestroyed(GameObject obj)
	{
		return obj == null;
	}
}
