/*
 * Factory for playroom states. Create names a new state from a PlayroomStateType, binds it to the
 * given Playroom and returns it as an AbstractPlayroomState.
 */
using UnityEngine;

public class PlayroomState : AbstractPlayroomState
{
	public static AbstractPlayroomState Create(PlayroomStateType type, Playroom playroom)
	{
		AbstractPlayroomState state = new PlayroomState();
		state.SetStateTypeName(type);
		state.playroom = playroom;
		return state;
	}
}
