/*
 * Brakes the rigidbody over several physics steps and stops itself once the speed is negligible.
 */
using UnityEngine;

public class PlayerAnimatorDecelerateAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private float speed;
	
	protected override void OnStart()
	{
		// Only the magnitude is kept; the direction is rebuilt from the transform on each step.
		speed = _playerAnimator.playerContainer.GetComponent<Rigidbody>().velocity.magnitude;
	}

	protected override void OnFixedUpdate()
	{
		// Speed keeps 80% per step: starting from 10 it falls below 0.001 after 42 steps.
		speed *= 0.8f;
		// Velocity is applied along the transform's negative forward axis.
		_playerAnimator.playerContainer.GetComponent<Rigidbody>().velocity = _playerAnimator.playerContainer.transform.forward * -speed;

		if (_playerAnimator.animator) {
			_playerAnimator.animator.SetFloat("speed", speed);
		}

		if (speed <= 0.001f) {
			Stop();
		}
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorDecelerateAction Create(AbstractPlayerAnimator playerAnimator)
	{
		return new PlayerAnimatorDecelerateAction { _playerAnimator = playerAnimator };
	}
}
