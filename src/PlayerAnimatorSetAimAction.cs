/*
 * On each physics step, adds the animator's rotateVector x and y to the aim transform's pitch and
 * yaw. A nonzero vector therefore keeps turning the aim every step.
 */
using UnityEngine;

public class PlayerAnimatorSetAimAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;

	protected override void OnFixedUpdate()
	{
		if ((_playerAnimator.playerContainer) && (_playerAnimator.playerContainer.projectileAimTransform)) {
			Vector3 eulerAngles = _playerAnimator.playerContainer.projectileAimTransform.eulerAngles;
			// Roll is forced to zero. Angles read back from eulerAngles lie in 0 to 360, so the
			// addition starts from that range.
			Vector3 newEulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, 0);
			newEulerAngles.x += _playerAnimator.rotateVector.x;
			newEulerAngles.y += _playerAnimator.rotateVector.y;
			_playerAnimator.playerContainer.projectileAimTransform.eulerAngles =  newEulerAngles;
		}
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorSetAimAction Create(AbstractPlayerAnimator playerAnimator)
	{
		return new PlayerAnimatorSetAimAction { _playerAnimator = playerAnimator };
	}
}
