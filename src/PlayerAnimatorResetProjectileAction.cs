/*
 * A one-shot action that makes the projectile placeholder visible again, undoing the hide done on
 * firing, and then stops.
 */
using UnityEngine;

public class PlayerAnimatorResetProjectileAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;

	protected override void OnStart()
	{
		// show the projectile 
		if (_playerAnimator.playerContainer.projectilePlaceholder) {
			// Assumes the placeholder carries a Renderer.
			_playerAnimator.playerContainer.projectilePlaceholder.GetComponent<Renderer>().enabled = true;
		}

		Stop();
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorResetProjectileAction Create(AbstractPlayerAnimator playerAnimator)
	{
		return new PlayerAnimatorResetProjectileAction { _playerAnimator = playerAnimator };
	}
}
