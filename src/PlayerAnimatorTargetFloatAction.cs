/*
 * Action that keeps running until a named animator float meets a condition. It checks once on
 * start and then on every update, and stops itself when the condition holds or when no animator is
 * available.
 */
using UnityEngine;

public class PlayerAnimatorTargetFloatAction:AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private string _floatName;
	private float _targetValue;
	private string _condition;
	
    public PlayerAnimatorTargetFloatAction()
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
		float value =_playerAnimator.animator.GetFloat(_floatName);
		
		// "greater" and "less" compare strictly, and any other string, including the default
		// "equal", tests exact equality. Example: greater with target 0.99 stops at 0.995 but not
		// at 0.99.
		switch(_condition)
		{
		case "greater":
			if(value > _targetValue)
			{
				Stop();
			}
			break;
		case "less":
			if(value < _targetValue)
			{
				Stop();
			}
			break;
		default:
			if(value == _targetValue)
			{
				Stop();
			}
			break;
		}
	}

	protected override void OnDestroy ()
	{
		_playerAnimator = null;
	}

    public static PlayerAnimatorTargetFloatAction Create(AbstractPlayerAnimator playerAnimator, string floatName, float targetValue, string condition = "equal")
    {
		PlayerAnimatorTargetFloatAction action = new PlayerAnimatorTargetFloatAction();

		action._playerAnimator = playerAnimator;
		action._floatName = floatName;
		action._targetValue = targetValue;
		action._condition = condition;
        
		return action;
    }

}
