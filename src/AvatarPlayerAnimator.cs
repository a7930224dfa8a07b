/*
 * Builds the state graph for a humanoid animator: eight named states, the events that move between
 * them, and the action list each state runs, finishing by entering Default. Attacking, HitReacting
 * and Recovering interleave wait actions on animator floats with sounds and triggers, then raise
 * an event that moves the machine on. The movement action in Default depends on whether the
 * container is controlled as an NPC.
 */
using UnityEngine;

public class AvatarPlayerAnimator:AbstractPlayerAnimator
{
    public AvatarPlayerAnimator()
    {
    }
	
	protected override void SetPlayerAnimatorType ()
	{
		_playerAnimatorType = PlayerAnimatorType.Avatar;
	}
		
	protected override void InitStateMachine ()
	{
		IState defaultState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Default, this);
		
		// These four requests are the only transitions out of Default. StandRequest and
		// ActionComplete lead nowhere from here.
		defaultState.AddTransition(PlayerAnimatorStateEventType.AttackRequest.ToString(), PlayerAnimatorStateType.Attacking.ToString());
		defaultState.AddTransition(PlayerAnimatorStateEventType.DuckRequest.ToString(), PlayerAnimatorStateType.Ducking.ToString());
		defaultState.AddTransition(PlayerAnimatorStateEventType.TauntRequest.ToString(), PlayerAnimatorStateType.Taunting.ToString());
		defaultState.AddTransition(PlayerAnimatorStateEventType.HitReactRequest.ToString(), PlayerAnimatorStateType.HitReacting.ToString());
		
		// Entering Default clears the duck and taunt flags, because Ducking and Taunting return
		// here through StandRequest, and Attacking and Recovering through ActionComplete.
		defaultState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isDucking", false));
		defaultState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isTaunting", false));
		defaultState.actionPlayer.AddAction(PlayerAnimatorResetProjectileAction.Create(this));

		// NPCs get a move-to action plus a rotate-to action, placed on a second layer created only
		// for it. Other controller types get the axis move action instead.
		if(playerContainer.playerControllerType == PlayerControllerType.NPC)
		{
			defaultState.actionPlayer.AddAction(PlayerAnimatorMoveToAction.Create(this));
			defaultState.actionPlayer.CreateLayer();
			defaultState.actionPlayer.AddAction(PlayerAnimatorRotateToAction.Create(this), 0, 1);
		}
		else
		{
			defaultState.actionPlayer.AddAction(PlayerAnimatorMoveAxisAction.Create(this));
		}
		
		AddState(defaultState);

		// Attacking accepts HitReactRequest, so a hit can cut an attack short. It has no
		// transition for duck or taunt requests.
		IState attackingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Attacking, this);

		attackingState.AddTransition(PlayerAnimatorStateEventType.ActionComplete.ToString(), PlayerAnimatorStateType.Default.ToString());
		attackingState.AddTransition(PlayerAnimatorStateEventType.HitReactRequest.ToString(), PlayerAnimatorStateType.HitReacting.ToString());

		attackingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isDucking", false));
		attackingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isTaunting", false));
		// The wait actions stop themselves only when their condition holds. In list order, the
		// projectile fires after animCurve passes 0.99 and the animator reaches its Attacking
		// state. The laugh plays once animCurve is back to exactly 0.
		attackingState.actionPlayer.AddAction(PlayerAnimatorSetTriggerAction.Create(this, "isAttacking"));
		attackingState.actionPlayer.AddAction(PlayerAnimatorTargetFloatAction.Create(this, "animCurve", 0.99f, "greater"));
		attackingState.actionPlayer.AddAction(PlayerAnimatorTargetNameAction.Create(this, "Attacking"));
		attackingState.actionPlayer.AddAction(PlayerAnimatorFireProjectileAction.Create(this));
		attackingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundThrow));
		attackingState.actionPlayer.AddAction(PlayerAnimatorTargetFloatAction.Create(this, "animCurve", 0.0f, "equal"));
		attackingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundLaugh));
		// Raising ActionComplete on the state itself takes the transition back to Default added
		// above.
		attackingState.actionPlayer.AddAction(CallEventAction.Create(attackingState, PlayerAnimatorStateEventType.ActionComplete.ToString()));

		attackingState.actionPlayer.CreateLayer();
		// Deceleration is placed on a separate layer instead of in the attack list.
		attackingState.actionPlayer.AddAction(PlayerAnimatorDecelerateAction.Create(this), 0, 1);
		
		AddState(attackingState);

		IState hitReactingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.HitReacting, this);

		hitReactingState.AddTransition(PlayerAnimatorStateEventType.RecoverRequest.ToString(), PlayerAnimatorStateType.Recovering.ToString());
		hitReactingState.AddTransition(PlayerAnimatorStateEventType.DieRequest.ToString(), PlayerAnimatorStateType.Dying.ToString());
		
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isDucking", false));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isTaunting", false));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorSetFloatAction.Create(this, "speed", 0f));
		// Each hit takes one point of health before the sounds, so the health check at the end of
		// this list runs after the point is gone.
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorAddHealthAction.Create(this, -1f));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundNearDeath));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorSetTriggerAction.Create(this, "isHit"));
		// The thresholds 0.9 and 1.9 gate first the hit sound and then the body-fall sound on the
		// animator's soundCurve value.
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorTargetFloatAction.Create(this, "soundCurve", 0.9f, "greater"));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundHit));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorTargetFloatAction.Create(this, "soundCurve", 1.9f, "greater"));
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundBodyFall));
		// Given RecoverRequest and DieRequest, the only two events HitReacting has transitions
		// for. No ActionComplete leads out of this state.
		hitReactingState.actionPlayer.AddAction(PlayerAnimatorCheckHealthAction.Create(this, PlayerAnimatorStateEventType.RecoverRequest, PlayerAnimatorStateEventType.DieRequest));

		AddState(hitReactingState);
		
		IState recoveringState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Recovering, this);

		recoveringState.AddTransition(PlayerAnimatorStateEventType.ActionComplete.ToString(), PlayerAnimatorStateType.Default.ToString());

		// Recovering waits for positive health, plays the dizzy sound, then plays the recover
		// sound once soundCurve passes 2.9. It returns to Default after animCurve reaches 0.
		recoveringState.actionPlayer.AddAction(PlayerAnimatorTargetFloatAction.Create(this, "health", 0f, "greater"));
		recoveringState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundDizzy));
		recoveringState.actionPlayer.AddAction(PlayerAnimatorTargetFloatAction.Create(this, "soundCurve", 2.9f, "greater"));
		recoveringState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundRecover));
		recoveringState.actionPlayer.AddAction(PlayerAnimatorTargetFloatAction.Create(this, "animCurve", 0f, "equal"));
		recoveringState.actionPlayer.AddAction(CallEventAction.Create(recoveringState, PlayerAnimatorStateEventType.ActionComplete.ToString()));
		 
		AddState(recoveringState);
		
		IState dyingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Dying, this);
		
		// Dying gets no transitions, so no event registered here leads out of it.
		dyingState.actionPlayer.AddAction(PlayerAnimatorPlaySoundAction.Create(this, playerContainer.soundDeath));

		AddState(dyingState);

		IState duckingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Ducking, this);
		
		// Ducking has no HitReactRequest transition. PlayerAnimatorState.OnCollisionEnter sends
		// that event, checks whether the state is still named Ducking, and if so plays the block
		// sound.
		duckingState.AddTransition(PlayerAnimatorStateEventType.AttackRequest.ToString(), PlayerAnimatorStateType.Attacking.ToString());
		duckingState.AddTransition(PlayerAnimatorStateEventType.StandRequest.ToString(), PlayerAnimatorStateType.Default.ToString());
		duckingState.AddTransition(PlayerAnimatorStateEventType.TauntRequest.ToString(), PlayerAnimatorStateType.Taunting.ToString());

		duckingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isTaunting", false));
		duckingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isDucking", true));

		duckingState.actionPlayer.CreateLayer();
		duckingState.actionPlayer.AddAction(PlayerAnimatorDecelerateAction.Create(this), 0, 1);
		AddState(duckingState);
		
		
		
		IState tauntingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Taunting, this);
		
		tauntingState.AddTransition(PlayerAnimatorStateEventType.AttackRequest.ToString(), PlayerAnimatorStateType.Attacking.ToString());
		tauntingState.AddTransition(PlayerAnimatorStateEventType.DuckRequest.ToString(), PlayerAnimatorStateType.Ducking.ToString());
		tauntingState.AddTransition(PlayerAnimatorStateEventType.StandRequest.ToString(), PlayerAnimatorStateType.Default.ToString());
		tauntingState.AddTransition(PlayerAnimatorStateEventType.HitReactRequest.ToString(), PlayerAnimatorStateType.HitReacting.ToString());
		
		tauntingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isDucking", false));
		tauntingState.actionPlayer.AddAction(PlayerAnimatorSetBoolAction.Create(this, "isTaunting", true));

		tauntingState.actionPlayer.CreateLayer();
		tauntingState.actionPlayer.AddAction(PlayerAnimatorDecelerateAction.Create(this), 0, 1);
		AddState(tauntingState);

		
		// Moving is registered with no actions or transitions, and no transition in this graph
		// leads into it.
		IState movingState = PlayerAnimatorState.Create(PlayerAnimatorStateType.Moving, this);
		
		AddState(movingState);
		
		SetState(defaultState.Name);

	}

}
