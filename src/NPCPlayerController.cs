using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A computer opponent. Default picks the next entry of the action deck; each other state plays
/// that move, waits actionDelay and returns to Default, so no loop closes inside one frame.
/// </summary>
public class NPCPlayerController : AbstractPlayerController
{
	public List<NPCActionType> actionDeck = new List<NPCActionType>();
	public int actionDeckIndex;
	public List<Transform> stations = new List<Transform>();
	// The station that the next move goes to.
	public int stationIndex;
	// Seconds every move waits before the next choice.
	public float actionDelay = 1f;

	protected override void SetControllerType()
	{
		_controllerType = PlayerControllerType.NPC;
	}

	/// <summary>
	/// Runs in Awake, after the inspector values are set; the waits take actionDelay from here.
	/// </summary>
	protected override void InitStateMachine()
	{
		IState defaultState = new State(PlayerControllerStateType.Default.ToString());

		defaultState.AddTransition(PlayerControllerStateEventType.AttackRequest.ToString(), PlayerControllerStateType.FindingEnemy.ToString());
		defaultState.AddTransition(PlayerControllerStateEventType.DuckRequest.ToString(), PlayerControllerStateType.Ducking.ToString());
		defaultState.AddTransition(PlayerControllerStateEventType.TauntRequest.ToString(), PlayerControllerStateType.Taunting.ToString());
		defaultState.AddTransition(PlayerControllerStateEventType.JumpRequest.ToString(), PlayerControllerStateType.Jumping.ToString());
		defaultState.AddTransition(PlayerControllerStateEventType.MoveRequest.ToString(), PlayerControllerStateType.Moving.ToString());
		defaultState.AddTransition(PlayerControllerStateEventType.WaitRequest.ToString(), PlayerControllerStateType.Waiting.ToString());
		defaultState.AddTransition(PlayerControllerStateEventType.WaitVisibleRequest.ToString(), PlayerControllerStateType.WaitingVisible.ToString());
		defaultState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		defaultState.actionPlayer.AddAction(PlayerControllerChooseAction.Create(this));

		AddState(defaultState);

		// With no enemy standing the action raises ActionCancel on the controller and the opponent
		// waits instead; otherwise the pause gives the avatar time to turn, and ActionComplete leads
		// on to the throw rather than back to Default.
		IState findingEnemyState = AddMoveState(PlayerControllerStateType.FindingEnemy, PlayerControllerFindEnemyAction.Create(this));

		findingEnemyState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Attacking.ToString());
		findingEnemyState.AddTransition(PlayerControllerStateEventType.ActionCancel.ToString(), PlayerControllerStateType.Waiting.ToString());

		AddMoveState(PlayerControllerStateType.Attacking, PlayerControllerAnimAction.Create(this, "Attack"));
		AddMoveState(PlayerControllerStateType.Ducking, PlayerControllerAnimAction.Create(this, "Duck"), PauseAction.Create(actionDelay), PlayerControllerAnimAction.Create(this, "Stand"));
		AddMoveState(PlayerControllerStateType.Taunting, PlayerControllerAnimAction.Create(this, "Taunt"), PauseAction.Create(actionDelay), PlayerControllerAnimAction.Create(this, "Stand"));
		AddMoveState(PlayerControllerStateType.Jumping);
		AddMoveState(PlayerControllerStateType.Moving, PlayerControllerMoveToStationAction.Create(this));
		AddMoveState(PlayerControllerStateType.Waiting);
		AddMoveState(PlayerControllerStateType.WaitingVisible, PlayerControllerWaitVisibleAction.Create(this));

		// Sleeping has no actions; only AwakenRequest leaves it.
		IState sleepingState = new State(PlayerControllerStateType.Sleeping.ToString());

		sleepingState.AddTransition(PlayerControllerStateEventType.AwakenRequest.ToString(), PlayerControllerStateType.Default.ToString());

		AddState(sleepingState);

		_startStateType = defaultState.Name;
	}

	/// <summary>
	/// A state that runs its actions, waits actionDelay and returns to Default for the next choice.
	/// </summary>
	private IState AddMoveState(PlayerControllerStateType type, params IAction[] actions)
	{
		IState state = new State(type.ToString());

		state.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		state.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		foreach(IAction action in actions)
		{
			state.actionPlayer.AddAction(action);
		}
		state.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		state.actionPlayer.AddAction(CallEventAction.Create(state, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(state);
		return state;
	}
}
