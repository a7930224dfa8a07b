using UnityEngine;

/// <summary>
/// Plain state whose name is the string form of a PlayroomItemStateType value.
/// </summary>
public class PlayroomItemState : State
{
	public static PlayroomItemState Create(PlayroomItemStateType type)
	{
		return new PlayroomItemState() {_name = type.ToString()};
	}
}
