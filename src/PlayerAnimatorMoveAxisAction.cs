/*
 * Drives the rigidbody on every physics step from the animator's translate and rotate vectors. The
 * z of the translate vector sets speed along the facing direction, and the y of the rotate vector
 * turns the yaw. The action never stops itself.
 */
using UnityEngine;

public class PlayerAnimatorMoveAxisAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	protected override void OnFixedUpdate()
	{
		updateTranslation();
		updateRotation();
	}

	private void updateTranslation()
	{
		float runSpeed = _playerAnimator.translateVector.z * _playerAnimator.playerContainer.speed;
		// Velocity is 80% of z times container speed: z 1 at speed 5 gives 4 units per second.
		// Negative z moves backward, while the animator receives the absolute value.
		_playerAnimator.playerContainer.GetComponent<Rigidbody>().velocity = _playerAnimator.playerContainer.transform.forward * runSpeed * 0.8f;

		Debug.Log("runSpeed = " + runSpeed);
		if (_playerAnimator.animator) {
			_playerAnimator.animator.SetFloat("speed", Mathf.Abs(runSpeed));
		}
	}
	
	private void updateRotation()
	{
		float rotateSpeed = _playerAnimator.rotateVector.y * _playerAnimator.playerContainer.speed;
		float rotateDegrees = _playerAnimator.GetComponent<Rigidbody>().transform.rotation.eulerAngles.y;
		// Each step adds twice rotateSpeed in degrees and wraps the result into 0 to 360, so 359
		// plus 2 becomes 1.
		rotateDegrees += (rotateSpeed * 2);
		if (rotateDegrees >= 360.0f) {
			rotateDegrees -= 360.0f;
		} else if (rotateDegrees < 0) {
			rotateDegrees += 360.0f;
		}
		
		if (_playerAnimator.animator) {
			// Values within ±0.001 are sent to the animator as exactly zero.
			if ((rotateSpeed <= 0.001f) && (rotateSpeed >= -0.001f)) {
				rotateSpeed = 0.0f;
			}
			_playerAnimator.animator.SetFloat("rotateSpeed", rotateSpeed);
		}
		
		Debug.Log("rotateSpeed = " + rotateSpeed);

		Quaternion rotation = Quaternion.identity;
		// Only the yaw is kept; pitch and roll are reset to zero.
		rotation.eulerAngles = new Vector3(0, rotateDegrees, 0);
		
		_playerAnimator.playerContainer.GetComponent<Rigidbody>().rotation = rotation;
	}

	public static PlayerAnimatorMoveAxisAction Create(AbstractPlayerAnimator playerAnimator)
	{
		return new PlayerAnimatorMoveAxisAction { _playerAnimator = playerAnimator };
	}
}
