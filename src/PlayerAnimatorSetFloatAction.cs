/*
 * A one-shot action that sets a named float parameter on the player's animator and then stops.
 * Without an animator it only stops.
 */
using UnityEngine;

public class PlayerAnimatorSetFloatAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private string _nameKey;
	private float _floatValue;
	
	protected override void OnStart()
	{
		if (_playerAnimator.animator) { 
			// The name and value are fixed when the action is created by Create.
			_playerAnimator.animator.SetFloat(_nameKey, _floatValue);
		}
		Stop();
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorSetFloatAction Create(AbstractPlayerAnimator playerAnimator, string nameKey, float floatValue)
	{
		return new PlayerAnimatorSetFloatAction
			       {
				       _playerAnimator = playerAnimator,
				       _nameKey = nameKey,
				       _floatValue = floatValue
			       };
	}
}
