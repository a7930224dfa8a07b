/*
 * A one-shot action that launches a projectile from the container's spawn point and hides the
 * placeholder model. PlayerAnimatorResetProjectileAction shows the placeholder again.
 */
using UnityEngine;

public class PlayerAnimatorFireProjectileAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private const float BASE_STRENGTH = 65.0f;

	protected override void OnStart()
	{
		// Launch force is the container's strength times 65 along the spawn point's negative
		// forward axis, so strength 2 gives a magnitude of 130. The container's own collider is
		// passed to the projectile as well.
		Transform projectileSpawnPoint = _playerAnimator.playerContainer.projectileSpawnPoint;
		// Without a spawn point the action stops at once and fires nothing.
		if ((projectileSpawnPoint == null) || (projectileSpawnPoint.transform == null)) {
			Stop();
			return;
		}

		// launch strength
		Vector3 strength = projectileSpawnPoint.transform.forward * -(_playerAnimator.playerContainer.strength * BASE_STRENGTH);

		// get collider
		Collider collider = _playerAnimator.playerContainer.GetComponentInChildren<Collider>();

		// create a projectile
		ProjectileController.Create(_playerAnimator.gameObject, projectileSpawnPoint, strength, collider);

		// hide the projectile
		if (_playerAnimator.playerContainer.projectilePlaceholder) {
			// Assumes the placeholder carries a Renderer.
			_playerAnimator.playerContainer.projectilePlaceholder.GetComponent<Renderer>().enabled = false;
		}

		Stop();
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorFireProjectileAction Create(AbstractPlayerAnimator playerAnimator)
	{
		return new PlayerAnimatorFireProjectileAction { _playerAnimator = playerAnimator };
	}
}
