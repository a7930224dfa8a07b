/*
 * A one-shot action that sets a named bool parameter on the player's animator and then stops.
 * Without an animator it only stops.
 */
using UnityEngine;

public class PlayerAnimatorSetBoolAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private string _nameKey;
	private bool _boolValue;
	
	protected override void OnStart()
	{
		if (_playerAnimator.animator) { 
			// The name and value are fixed when the action is created by Create.
			_playerAnimator.animator.SetBool(_nameKey, _boolValue);
		}
		Stop();
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorSetBoolAction Create(AbstractPlayerAnimator playerAnimator, string nameKey, bool boolValue)
	{
		return new PlayerAnimatorSetBoolAction
			       {
				       _playerAnimator = playerAnimator,
				       _nameKey = nameKey,
				       _boolValue = boolValue
			       };
	}
}
