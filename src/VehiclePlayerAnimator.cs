/*
 * Builds a two-state machine for a vehicle: Default steers with the sled move action until a
 * DieRequest moves it to Dying.
 */
using UnityEngine;

public class VehiclePlayerAnimator:AbstractPlayerAnimator
{
    public VehiclePlayerAnimator()
    {
    }
	
	protected override void SetPlayerAnimatorType ()
	{
		_playerAnimatorType = PlayerAnimatorType.Vehicle;
	}
		
	protected override void InitStateMachine ()
	{
		IState defaultState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Default, this);
		
		defaultState.AddTransition(PlayerAnimatorStateEventType.DieRequest.ToString(), PlayerAnimatorStateType.Dying.ToString());
		defaultState.actionPlayer.AddAction(PlayerAnimatorSledMoveAction.Create(this));
		
		AddState(defaultState);
		
		IState dyingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Dying, this);
		// The amount is the negated health read while the graph is built, not at death. For
		// example, health 3 here makes Dying add -3.
		dyingState.actionPlayer.AddAction(PlayerAnimatorAddHealthAction.Create(this, -playerContainer.health));
		AddState(dyingState);

		SetState(defaultState.Name);
	}

}
