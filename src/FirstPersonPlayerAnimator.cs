/*
 * Builds a three-state machine for a first-person animator. Default runs an aim action. Attacking
 * fires a projectile and plays the throw sound, and HitReacting takes one point of health and
 * plays the hit sound. Both Attacking and HitReacting end by raising ActionComplete on themselves,
 * which returns to Default without waiting on any animator value.
 */
using UnityEngine;

public class FirstPersonPlayerAnimator:AbstractPlayerAnimator
{
    public FirstPersonPlayerAnimator()
    {
    }
	
	protected override void SetPlayerAnimatorType ()
	{
		_playerAnimatorType = PlayerAnimatorType.FirstPerson;
	}
		
	protected override void InitStateMachine ()
	{
		IState defaultState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Default, this);
		
		defaultState.AddTransition(PlayerAnimatorStateEventType.AttackRequest.ToString(), PlayerAnimatorStateType.Attacking.ToString());
		defaultState.AddTransition(PlayerAnimatorStateEventType.HitReactRequest.ToString(), PlayerAnimatorStateType.HitReacting.ToString());
		
		// Only Default aims; neither the Attacking nor the HitReacting list contains the aim
		// action.
		defaultState.actionPlayer.AddAction(PlayerAnimatorSetAimAction.Create(this));
		
		AddState(defaultState);
		
		IState attackingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Attacking, this);
		
		attackingState.AddTransition(PlayerAnimatorStateEventType.ActionComplete.ToString(), PlayerAnimatorStateType.Default.ToString());
		attackingState.AddTransition(PlayerAnimatorStateEventType.HitReactRequest.ToString(), PlayerAnimatorStateType.HitReacting.ToString());
		
		attackingState.actionPlayer.AddAction(PlayerAnimatorFireProjectileAction.Create(this));
		attackingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundThrow));
		attackingState.actionPlayer.AddAction(CallEventAction.Create(attackingState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
		
		AddState(attackingState);
		
		IState hitReactingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.HitReacting, this);
		
		// This graph has no Dying state or DieRequest transition, so losing health to hits never
		// leads out of the Default, Attacking and HitReacting loop.
		hitReactingState.AddTransition(PlayerAnimatorStateEventType.ActionComplete.ToString(), PlayerAnimatorStateType.Default.ToString());
		
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorAddHealthAction.Create(this, -1f));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundHit));
		hitReactingState.actionPlayer.AddAction(CallEventAction.Create(hitReactingState, PlayerAnimatorStateEventType.ActionComplete.ToString()));

		AddState(hitReactingState);	

		SetState(defaultState.Name);
	}
}
