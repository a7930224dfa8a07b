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
		// waits instead; otherwise the pause gives the avatar time to turn before the throw.
		IState findingEnemyState = new State(PlayerControllerStateType.FindingEnemy.ToString());

		findingEnemyState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Attacking.ToString());
		findingEnemyState.AddTransition(PlayerControllerStateEventType.ActionCancel.ToString(), PlayerControllerStateType.Waiting.ToString());
		findingEnemyState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		findingEnemyState.actionPlayer.AddAction(PlayerControllerFindEnemyAction.Create(this));
		findingEnemyState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		findingEnemyState.actionPlayer.AddAction(CallEventAction.Create(findingEnemyState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(findingEnemyState);

		IState attackingState = new State(PlayerControllerStateType.Attacking.ToString());

		attackingState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		attackingState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		attackingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Attack"));
		attackingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		attackingState.actionPlayer.AddAction(CallEventAction.Create(attackingState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(attackingState);

		IState duckingState = new State(PlayerControllerStateType.Ducking.ToString());

		duckingState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		duckingState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		duckingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Duck"));
		duckingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		duckingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Stand"));
		duckingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		duckingState.actionPlayer.AddAction(CallEventAction.Create(duckingState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(duckingState);

		IState tauntingState = new State(PlayerControllerStateType.Taunting.ToString());

		tauntingState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		tauntingState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		tauntingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Taunt"));
		tauntingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		tauntingState.actionPlayer.AddAction(PlayerControllerAnimAction.Create(this, "Stand"));
		tauntingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		tauntingState.actionPlayer.AddAction(CallEventAction.Create(tauntingState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(tauntingState);

		IState jumpingState = new State(PlayerControllerStateType.Jumping.ToString());

		jumpingState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		jumpingState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		jumpingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		jumpingState.actionPlayer.AddAction(CallEventAction.Create(jumpingState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(jumpingState);

		IState movingState = new State(PlayerControllerStateType.Moving.ToString());

		movingState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		movingState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		movingState.actionPlayer.AddAction(PlayerControllerMoveToStationAction.Create(this));
		movingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		movingState.actionPlayer.AddAction(CallEventAction.Create(movingState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(movingState);

		IState waitingState = new State(PlayerControllerStateType.Waiting.ToString());

		waitingState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		waitingState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		waitingState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		waitingState.actionPlayer.AddAction(CallEventAction.Create(waitingState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(waitingState);

		IState waitingVisibleState = new State(PlayerControllerStateType.WaitingVisible.ToString());

		waitingVisibleState.AddTransition(PlayerControllerStateEventType.ActionComplete.ToString(), PlayerControllerStateType.Default.ToString());
		waitingVisibleState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		waitingVisibleState.actionPlayer.AddAction(PlayerControllerWaitVisibleAction.Create(this));
		waitingVisibleState.actionPlayer.AddAction(PauseAction.Create(actionDelay));
		waitingVisibleState.actionPlayer.AddAction(CallEventAction.Create(waitingVisibleState, PlayerControllerStateEventType.ActionComplete.ToString()));

		AddState(waitingVisibleState);

		// Sleeping has no actions; only AwakenRequest leaves it.
		IState sleepingState = new State(PlayerControllerStateType.Sleeping.ToString());

		sleepingState.AddTransition(PlayerControllerStateEventType.AwakenRequest.ToString(), PlayerControllerStateType.Default.ToString());

		AddState(sleepingState);

		_startStateType = defaultState.Name;
	}
}
