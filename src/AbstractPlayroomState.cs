/*
 * Base state that holds a Playroom reference and takes its name from a PlayroomStateType. It
 * reports ready once that playroom has a main GameObject.
 */
using UnityEngine;

public class AbstractPlayroomState : State
{
	protected Playroom _playroom;

	public Playroom playroom
	{
		get
		{
			return _playroom;
		}

		set
		{
			_playroom = value;
		}
	}

	public virtual void SetStateTypeName(PlayroomStateType type)
	{
		_name = type.ToString();
	}

	public bool isReady
	{
		get
		{
			return _playroom.mainGameObject != null;
		}
	}

	public override void Destroy()
	{
		base.Destroy();
	}
}
