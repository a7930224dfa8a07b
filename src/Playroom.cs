/*
 * Room-level playroom item. On Awake it gathers every AbstractPlayroomItem under its own hierarchy
 * as its children. Its readiness comes from its current state, read as an AbstractPlayroomState.
 * Destroy tears down that state, then each child, and then clears the list. After that, the base
 * class destroys the registered states and the GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Playroom : AbstractPlayroomItem
{
	//serialize
	public string playroomName = string.Empty;
	public List<AbstractPlayroomItem> children = new List<AbstractPlayroomItem>();

	private AbstractPlayroomState _currentPlayroomState
	{
		get
		{
			return _currentState as AbstractPlayroomState;
		}
	}

	public override bool isReady
	{
		get
		{
			// Throws a NullReferenceException when there is no current state or the current state
			// is not an AbstractPlayroomState.
			return _currentPlayroomState.isReady;
		}
	}

	private void Awake()
	{
		_playroomItemType = PlayroomItemType.ROOM;

		AbstractPlayroomItem[] playroomItems = GetComponentsInChildren<AbstractPlayroomItem>();
		
		foreach(AbstractPlayroomItem a in playroomItems)
		{
			// GetComponentsInChildren also returns components on this object itself, so this check
			// keeps the room out of its own children.
			if(a.gameObject != gameObject)
			{
				children.Add(a);
			}
		}
	}

	public override void Destroy()
	{
		if(_currentPlayroomState != null)
		{
			_currentPlayroomState.Destroy();
		}

		foreach(AbstractPlayroomItem a in children)
		{
			a.Destroy();
		}

		children.Clear();
		children = null;

		base.Destroy();
	}

	public static Playroom Create()
	{
		GameObject go = new GameObject();
		go.name = "Playroom";

		Playroom p = go.AddComponent<Playroom>();

		return p;
	}
}
