/*
 * Holds a list of IUpdatable objects on one hidden object and calls each one's Update and
 * FixedUpdate from Unity's own. Add skips duplicates. Remove before any Add creates nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ticks every started action each Update and FixedUpdate. Made on first use and kept across scene
/// loads.
/// </summary>
public class UpdateManager : MonoBehaviour
{
	private static UpdateManager _instance;
	private List<IUpdatable> updatables = new List<IUpdatable>();

	private static UpdateManager Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject go = new GameObject("UpdateManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<UpdateManager>();
			}
			return _instance;
		}
	}

	public static void Add(IUpdatable updatable)
	{
		if(!Instance.updatables.Contains(updatable))
		{
			Instance.updatables.Add(updatable);
		}
	}

	public static void Remove(IUpdatable updatable)
	{
		if(_instance != null)
		{
			_instance.updatables.Remove(updatable);
		}
	}

	private void Update()
	{
		// The loop runs over a copy, so an updatable may Add or Remove during its call. One
		// removed mid-loop still gets this call.
		foreach(IUpdatable updatable in updatables.ToArray())
		{
			updatable.Update();
		}
	}

	private void FixedUpdate()
	{
		foreach(IUpdatable updatable in updatables.ToArray())
		{
			updatable.FixedUpdate();
		}
	}
}
