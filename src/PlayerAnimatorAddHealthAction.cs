/*
 * A one-shot action that changes the container's health by a stored amount and copies the result
 * to the animator. It shows particle effects for revival or defeat and toggles physics so that a
 * defeated player stops colliding. It stops itself at the end of OnStart.
 */
using UnityEngine;

public class PlayerAnimatorAddHealthAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private float _value = 0;
	
	protected override void OnStart()
	{
		_playerAnimator.playerContainer.health += _value;

		if (_playerAnimator.animator) {
			_playerAnimator.animator.SetFloat("health", _playerAnimator.playerContainer.health);
		}

		// Health above zero plays the star effect, whose object must carry an Animator. Zero or
		// less enables the burst and zzzs effects instead.
		if ((_playerAnimator.playerContainer.health > 0) && (_playerAnimator.playerContainer.starParticleSystem != null)) {
			_playerAnimator.playerContainer.starParticleSystem.gameObject.SetActive(true);
			Animator animator = _playerAnimator.playerContainer.starParticleSystem.GetComponent<Animator>();
			animator.SetTrigger("start");
		} else if (_playerAnimator.playerContainer.health <= 0) {
			if (_playerAnimator.playerContainer.burstParticleSystem != null) {
				_playerAnimator.playerContainer.burstParticleSystem.gameObject.SetActive(true);
			}
			if (_playerAnimator.playerContainer.zzzsParticleSystem != null) {
				_playerAnimator.playerContainer.zzzsParticleSystem.gameObject.SetActive(true);
			}
		}

		// collision toggle
		Collider collider = _playerAnimator.playerContainer.GetComponentInChildren<Collider>();
		Rigidbody rigidbody = _playerAnimator.playerContainer.GetComponent<Rigidbody>();

		// At zero or less the collider is disabled and the body made kinematic, so the player no
		// longer takes part in physics.
		if (_playerAnimator.playerContainer.health <= 0) {
			if (collider != null) {
				collider.enabled = false;
			}
			if (rigidbody != null) {
				rigidbody.isKinematic = true;
			}
		} else if (_value >= 0) {
			if (collider != null) {
				collider.enabled = true;
			}
			if (rigidbody != null) {
				rigidbody.isKinematic = false;
			}
		}

		Stop();
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorAddHealthAction Create(AbstractPlayerAnimator playerAnimator)
	{
		// Restores full health. With defaultHealth 3 and health 1 the stored change is 2. The
		// difference is taken when the action is created, not when it starts.
		return new PlayerAnimatorAddHealthAction { _playerAnimator = playerAnimator, _value = playerAnimator.playerContainer.defaultHealth-playerAnimator.playerContainer.health };
	}

	public static PlayerAnimatorAddHealthAction Create(AbstractPlayerAnimator playerAnimator, float value)
	{
		return new PlayerAnimatorAddHealthAction { _playerAnimator = playerAnimator, _value = value };
	}
}
