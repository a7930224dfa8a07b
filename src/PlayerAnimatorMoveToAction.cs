/*
 * Walks the container in a straight line to its translateTarget with smoothstep easing, facing the
 * target and playing a walk sound. InitMove captures the start, end and duration. OnFixedUpdate
 * advances the elapsed time, and while no target is captured it retries InitMove on every step, so
 * new targets are picked up until the action stops. A move only begins while the animator's
 * layer-0 state is named Grounded.
 */
using UnityEngine;

public class PlayerAnimatorMoveToAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private float speedMultiplier = 2.0f;
	private Transform targetTransform;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private float distance;
	private float duration;
	private float elapsedTime;
	private AudioSource walkAudioSource;

	protected override void OnStart()
	{
		InitMove();
	}

	protected override void OnStop()
	{
		targetTransform = null;
		AudioManager.StopAudioSource(walkAudioSource);
		walkAudioSource = null;
	}

	protected override void OnDestroy()
	{
		targetTransform = null;
		AudioManager.StopAudioSource(walkAudioSource);
		walkAudioSource = null;
	}


	private void InitMove()
	{
		// Cleared first so every early return below leaves the action idle and the next physics
		// step retries.
		targetTransform = null;
		if (!_playerAnimator.playerContainer.translateTarget) return;

		// Uses exact position equality, so even a tiny offset starts a move.
		if (_playerAnimator.playerContainer.transform.position == _playerAnimator.playerContainer.translateTarget.transform.position) return;    // already there

		//prevent movement during play idle and raise actions
		if (_playerAnimator.animator != null)
		{
			if (!_playerAnimator.animator.GetCurrentAnimatorStateInfo(0).IsName("Grounded"))
			{
				AudioManager.StopAudioSource(walkAudioSource);
				return;
			}
		}
		
		
		// The end position is copied once, so later movement of the target is not followed until
		// the next InitMove.
		targetTransform = _playerAnimator.playerContainer.translateTarget;
		startPosition = _playerAnimator.playerContainer.transform.position;
		endPosition = targetTransform.position;
		elapsedTime = 0.0f;
		
		distance = Vector3.Distance(_playerAnimator.playerContainer.transform.position, targetTransform.position);
		float speed = _playerAnimator.playerContainer.speed * speedMultiplier;
		// Speed is container speed times 2, so 6 units at speed 3 takes one second.
		duration = distance / speed;

		// Very short hops skip the facing change, but targetTransform is already set, so the move
		// itself still runs.
		if (distance < 0.01f) {
			return;
		}

		// set rotation
		Vector3 point = targetTransform.position - _playerAnimator.playerContainer.transform.position;
        // Converts the direction to a yaw about the up axis. A target along +x gives atan2 0, and
        // after the offset the yaw is -90 degrees.
        float angle = Mathf.Atan2(point.z, point.x) * Mathf.Rad2Deg * -1;
        //offset by 90 degrees as the model faces the z axis by default
        angle -= 90.0f;
		_playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.rotation = Quaternion.AngleAxis(angle, Vector3.up);
	}

	protected override void OnFixedUpdate()
	{
		if (!targetTransform) {
			InitMove();
			return;
		}

		elapsedTime += Time.deltaTime;
		
		// SmoothStep eases in and out: half the time gives half the distance, and a quarter of the
		// time gives about 16%.
		float percentageComplete = elapsedTime / duration;
		float effectivePercentageComplete = Mathf.SmoothStep(0.0f, 1.0f, percentageComplete);

		if (percentageComplete >= 1f) {
			// The last step snaps exactly to endPosition and clears the target, so the next step
			// runs InitMove again.
			_playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.position = endPosition;
			setAnimatorSpeed(0.0f);
			targetTransform = null;
			//stop audio
			AudioManager.StopAudioSource(walkAudioSource);
			walkAudioSource = null;
			return;
		}
		
		Vector3 preMoveVect = _playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.position;
		_playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.position = Vector3.Lerp(startPosition, endPosition, effectivePercentageComplete);

		Vector3 postMoveVect = _playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.position;
		float movedDistance = Vector3.Distance(postMoveVect, preMoveVect);
		// Animator speed comes from the distance actually moved this step, scaled in
		// setAnimatorSpeed.
		setAnimatorSpeed(movedDistance);

		//continue audio
		if (walkAudioSource == null || !walkAudioSource.isActiveAndEnabled)
		{
			walkAudioSource = AudioManager.PlayClipAsChild(_playerAnimator.playerContainer.soundWalk, _playerAnimator.playerContainer.transform);
		}
	}

	private void setAnimatorSpeed(float speed)
	{
		// Scales the per-step distance by 25 times container speed, so 0.04 units at speed 2 gives
		// 2.
		speed *= 25.0f * _playerAnimator.playerContainer.speed;

		if (_playerAnimator.animator != null) {
			_playerAnimator.animator.SetFloat("speed", speed);
		}
	}

	public static PlayerAnimatorMoveToAction Create(AbstractPlayerAnimator playerAnimator)
	{
		return new PlayerAnimatorMoveToAction { _playerAnimator = playerAnimator };
	}
}
