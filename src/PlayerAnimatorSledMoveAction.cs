/*
 * On each fixed step, turns the container's rigidbody toward its translateTarget and drives it
 * along its own backward axis at the container's speed.
 */
using UnityEngine;


public class PlayerAnimatorSledMoveAction:AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator = null;
	private Transform targetTransform;
	private float rotateMultiplier = 0.01f;

    public PlayerAnimatorSledMoveAction()
    {
    }

	protected override void OnStop ()
	{
		_playerAnimator = null;
		targetTransform = null;
	}

	protected override void OnDestroy ()
	{
		_playerAnimator = null;
		targetTransform = null;
	}
	
	protected override void OnFixedUpdate ()
	{
		// The target is read again every step, so a new target takes effect at once. With no
		// target the body is left untouched.
		targetTransform = _playerAnimator.playerContainer.translateTarget;
		
		if (targetTransform == null)
		{
			return;
		}
		
		float distance = Vector3.Distance(_playerAnimator.playerContainer.transform.position, targetTransform.position);
		
		// Within 0.01 units the step returns early and leaves the last velocity in place.
		if (distance < 0.01f)
		{
			return;
		}

		Vector3 origin = _playerAnimator.playerContainer.transform.position;
		Vector3 target = targetTransform.position;

		Vector3 dir = target - origin;
		// Example: a target along +z gives dir (0,0,1) and Atan2 = 90°. The angle becomes -90,
		// then -180 after the offset, so forward faces -z, and the negative velocity below moves
		// the body toward +z, where the target is.
		float angle = Mathf.Atan2(dir.z, dir.x)*-Mathf.Rad2Deg;
		
		angle -= 90f;
		Quaternion targetRotation = Quaternion.AngleAxis(angle, Vector3.up);

		Rigidbody body = _playerAnimator.playerContainer.GetComponent<Rigidbody>();

		Quaternion currentRotation = body.transform.rotation;
		// The blend factor is speed times 0.01, for example 0.1 per step at speed 10.
		// Quaternion.Lerp clamps it at 1.
		body.transform.rotation = Quaternion.Lerp(currentRotation, targetRotation, _playerAnimator.playerContainer.speed * rotateMultiplier);

		body.velocity = body.transform.forward * -_playerAnimator.playerContainer.speed;
	}

    public static PlayerAnimatorSledMoveAction Create(AbstractPlayerAnimator playerAnimator)
    {
        PlayerAnimatorSledMoveAction action = new PlayerAnimatorSledMoveAction();
		action._playerAnimator = playerAnimator;

        return action;
    }

}
