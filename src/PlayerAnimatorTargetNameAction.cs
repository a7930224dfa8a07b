/*
 * Action that keeps running until the animator's base layer is in the state named by its target.
 * It checks on start and on each update, and stops itself at that point or when no animator is
 * available.
 */
using UnityEngine;

public class PlayerAnimatorTargetNameAction:AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private string _targetValue;

    public PlayerAnimatorTargetNameAction()
    {
    }

	protected override void OnStart ()
	{
		if(!_playerAnimator.animator)
		{
			Stop();
			return;
		}

		checkValue();
	}
	
	protected override void OnUpdate ()
	{
		if(_playerAnimator == null || _playerAnimator.animator == null)
		{
			Stop ();
			return;
		}
		
		checkValue();
	}

	private void checkValue ()
	{
		// Only layer 0 is examined, so a matching state on another layer never ends this action.
		AnimatorStateInfo info = _playerAnimator.animator.GetCurrentAnimatorStateInfo(0);
		
		if(info.IsName(_targetValue))
		{
			Stop();
		}
	}

	protected override void OnDestroy ()
	{
		_playerAnimator = null;
	}

    public static PlayerAnimatorTargetNameAction Create(AbstractPlayerAnimator playerAnimator, string targetValue)
    {
		PlayerAnimatorTargetNameAction action = new PlayerAnimatorTargetNameAction();

		action._playerAnimator = playerAnimator;
		action._targetValue = targetValue;
        
		return action;
    }

}
