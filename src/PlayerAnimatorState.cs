/*
 * State subclass used by the animator state machines. It stores movement inputs on its animator
 * and turns named requests into events passed to its own HandleEvent. It also turns projectile
 * collisions into hit events. Create names each state after its PlayerAnimatorStateType, so the
 * name matches the strings used by AddTransition and SetState.
 */
using UnityEngine;

public class PlayerAnimatorState:State
{
	protected AbstractPlayerAnimator _playerAnimator = null;
	
	public PlayerAnimatorState()
    {
    }
	
	public AbstractPlayerAnimator playerAnimator
	{
		get
		{
			return _playerAnimator;
		}
		set
		{
			_playerAnimator = value;
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FixedUpdate()
	{
	}
	
	public virtual void MoveTo(Transform moveTarget)
	{
		_playerAnimator.moveTarget = moveTarget;
	}
	
	public virtual void SetTranslateVector (Vector3 vector)
	{
		_playerAnimator.translateVector = vector;
	}
	
	public virtual void SetRotateVector (Vector3 vector)
	{
		_playerAnimator.rotateVector = vector;
	}
	
	public virtual void Attack()
	{
		GenericEventArgs args = new GenericEventArgs(PlayerAnimatorStateEventType.AttackRequest.ToString());
		HandleEvent(this, args);
	}
	
	public virtual void Duck()
	{
		GenericEventArgs args = new GenericEventArgs(PlayerAnimatorStateEventType.DuckRequest.ToString());
		HandleEvent(this, args);
	}
	
	public virtual void Stand()
	{
		GenericEventArgs args = new GenericEventArgs(PlayerAnimatorStateEventType.StandRequest.ToString());
		HandleEvent(this, args);
	}
	
	public virtual void Taunt()
	{
		GenericEventArgs args = new GenericEventArgs(PlayerAnimatorStateEventType.TauntRequest.ToString());
		HandleEvent(this, args);
	}
	
	/// <summary>
	/// None of the graphs built by AvatarPlayerAnimator, FirstPersonPlayerAnimator or
	/// VehiclePlayerAnimator adds a JumpRequest transition.
	/// </summary>
	public virtual void Jump()
	{
		GenericEventArgs args = new GenericEventArgs(PlayerAnimatorStateEventType.JumpRequest.ToString());
		HandleEvent(this, args);
	}
	
	public virtual void FireProjectile()
	{
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		// Only colliders tagged Projectile count. The collision is stored on the animator before
		// any event is raised.
		if(collision.collider.tag == "Projectile")
		{
			_playerAnimator.lastCollision = collision;

			bool hitDuckingBall = false;

			if(_playerAnimator.playerAnimatorType == PlayerAnimatorType.FirstPerson)
			{
				// A first-person player blocks when its duck point exists and sits below world
				// height 0.3, for example at y 0.25. In that case no hit event is sent.
				if(_playerAnimator.playerContainer.duckPoint != null)
				{
					if(_playerAnimator.playerContainer.duckPoint.position.y < 0.3f)
					{
						hitDuckingBall = true;
					}
				}
				
				if(!hitDuckingBall)
				{
					GenericEventArgs args = new GenericEventArgs(PlayerAnimatorStateEventType.HitReactRequest.ToString());
					HandleEvent(this, args);
				}
			}
			else
			{
				GenericEventArgs args = new GenericEventArgs(PlayerAnimatorStateEventType.HitReactRequest.ToString());
				HandleEvent(this, args);

				// Other animators always send the hit first. If the state is still Ducking
				// afterwards, the hit counts as blocked and the block sound plays.
				hitDuckingBall = (_playerAnimator.currentState.Name == PlayerAnimatorStateType.Ducking.ToString());
			}
			
			if(hitDuckingBall)
			{
				AudioManager.PlayClipAtPosition(_playerAnimator.playerContainer.soundBlock, _playerAnimator.playerContainer.transform.position);
			}
			
		}
	}
	
	public static PlayerAnimatorState Create (PlayerAnimatorStateType type, AbstractPlayerAnimator playerAnimator)
	{
		PlayerAnimatorState state = new PlayerAnimatorState();
		
		state._name = type.ToString();
		state.playerAnimator = playerAnimator;
		
		return state;
	}
}
