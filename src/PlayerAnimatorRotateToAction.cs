/*
 * Turns the container in place to face its rotateTarget, taking longer for larger angles. It eases
 * with smoothstep and feeds the animator a signed turn speed that rises and then falls. InitRotate
 * computes the start yaw, end yaw and duration; OnFixedUpdate lerps between them. While no target
 * is captured OnFixedUpdate keeps calling InitRotate, so new targets are picked up. Turns are
 * skipped when the target is too close or the animator is not in Grounded, and very short turns
 * snap at once.
 */
using UnityEngine;

public class PlayerAnimatorRotateToAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private float speedMultiplier = 100f;
	
	private Transform targetTransform;
	
	private Quaternion startRotation;
	private Quaternion endRotation;
	private float distance;
	private float duration;
	private float elapsedTime;
	private AudioSource turnAudioSource;

	protected override void OnStart()
	{
		InitRotate();
	}

	private void InitRotate()
	{
		// Each early return below leaves targetTransform null, so the next physics step tries
		// again.
		targetTransform = null;
		if (!_playerAnimator.playerContainer.rotateTarget) return;

		float targetDistance = Vector3.Distance(_playerAnimator.playerContainer.transform.position, _playerAnimator.playerContainer.rotateTarget.position);
		// A target within 0.01 units gives no usable direction, so no turn is made.
		if (targetDistance < 0.01f) {
			return;
		}

		//prevent movement during play idle and raise actions
		if (_playerAnimator.animator != null)
		{
			if (!_playerAnimator.animator.GetCurrentAnimatorStateInfo(0).IsName("Grounded"))
			{
				return;
			}
		}


		Vector3 point = _playerAnimator.playerContainer.rotateTarget.position - _playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.position;
        // Uses the same yaw formula as the walk action: a target along +x yields -90 degrees.
        float angle = Mathf.Atan2(point.z, point.x) * Mathf.Rad2Deg * -1;
        //offset by 90 degrees as the model faces the z axis by default
        angle -= 90.0f;

        endRotation = Quaternion.AngleAxis(angle, Vector3.up);

		startRotation = _playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.rotation;
		// Yaw difference along the shortest arc, the one the lerp takes: 350 versus 10 gives 20.
		distance = Mathf.Abs(Mathf.DeltaAngle(startRotation.eulerAngles.y, endRotation.eulerAngles.y));

		if (distance <= 0.001f) {
			return;
		}

		targetTransform = _playerAnimator.playerContainer.rotateTarget;
		elapsedTime = 0.0f;

		float speed = _playerAnimator.playerContainer.speed * speedMultiplier;
		// At speed 1 the turn rate is 100 degrees per second, so a 90-degree turn takes 0.9
		// seconds.
		duration = distance / speed;

		// Any turn shorter than 0.1 seconds snaps straight to the end rotation; at speed 1 that
		// covers every turn under 10 degrees.
		if (duration < 0.1f) {
			_playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.rotation = endRotation;
			targetTransform = null;
			return;
		}

	}

	protected override void OnFixedUpdate()
	{
		if (_playerAnimator == null) {
			return;
		}

		// Idle steps re-run InitRotate and silence any turn sound still playing.
		if (!targetTransform) {
			InitRotate();
			//stop the audio
			if (turnAudioSource != null) {
				AudioManager.StopAudioSource(turnAudioSource);
			}
			return;
		}
		elapsedTime += Time.deltaTime;
		float percentageComplete = elapsedTime / duration;

		if (percentageComplete >= 1f) {
			_playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.rotation = endRotation;
			// Passing 1.0 makes setAnimatorSpeed send zero, ending the turn animation.
			setAnimatorSpeed(1.0f);
			targetTransform = null;

			//stop the audio
			AudioManager.StopAudioSource(turnAudioSource);
			turnAudioSource = null;
			return;
		}

		float effectivePercentageComplete = Mathf.SmoothStep(0.0f, 1.0f, percentageComplete);

		_playerAnimator.playerContainer.GetComponent<Rigidbody>().transform.rotation = Quaternion.Lerp(startRotation, endRotation, effectivePercentageComplete);

		setAnimatorSpeed(effectivePercentageComplete);


		if (turnAudioSource == null || !turnAudioSource.isActiveAndEnabled)
		{
			// The turn sound plays only if the container has clips in soundTurn.
			if (_playerAnimator.playerContainer.soundTurn.Count > 0)
			{
				turnAudioSource = AudioManager.PlayClipAsChild(_playerAnimator.playerContainer.soundTurn, _playerAnimator.playerContainer.transform);
			}
		}
	}

	private void setAnimatorSpeed(float percentageComplete)
	{
		if (_playerAnimator.animator != null) {
			if (percentageComplete >= 1.0f) {
				_playerAnimator.animator.SetFloat("rotateSpeed", 0.0f);
				return;
			}

			// A triangle shape that is 0 at the start and end and 1 at the midpoint; progress 0.25
			// gives 0.5.
			float speed = 1.0f - (Mathf.Abs(2.0f * percentageComplete - 1.0f));
			// Sign shows the turn direction along the shortest arc, and the value peaks at ±1.5.
			if (Mathf.DeltaAngle(startRotation.eulerAngles.y, endRotation.eulerAngles.y) < 0) {
				speed *= -1;
			}

			speed *= 1.5f;
			_playerAnimator.animator.SetFloat("rotateSpeed", speed);
		}
	}

	protected override void OnStop()
	{
		AudioManager.StopAudioSource(turnAudioSource);
		turnAudioSource = null;
	}

	protected override void OnDestroy()
	{
		targetTransform = null;
		_playerAnimator = null;
	}

	public static PlayerAnimatorRotateToAction Create(AbstractPlayerAnimator playerAnimator)
	{
		return new PlayerAnimatorRotateToAction { _playerAnimator = playerAnimator };
	}
}
