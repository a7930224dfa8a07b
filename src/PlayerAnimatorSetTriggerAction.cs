/*
 * A one-shot action that fires a named trigger on the player's animator and then stops. Without an
 * animator it only stops.
 */
using UnityEngine;

public class PlayerAnimatorSetTriggerAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private string _nameKey;
	
	protected override void OnStart()
	{
		if (_playerAnimator.animator) { 
			// The trigger name is fixed when the action is created by Create.
			_playerAnimator.animator.SetTrigger(_nameKey);
		}
		Stop();
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorSetTriggerAction Create(AbstractPlayerAnimator playerAnimator, string nameKey)
	{
		return new PlayerAnimatorSetTriggerAction
			       {
				       _playerAnimator = playerAnimator,
				       _nameKey = nameKey
			       };
	}
}
