using UnityEngine;

/// <summary>
/// Monitor start action.
/// </summary>
public class MonitorStartAction : AbstractAction
{
	private GameManager _gameManager;

	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		ProjectileManager.OnProjectileHit += new ProjectileManager.ProjectileHit(ProjectileHitHandler);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		// Removal with a new delegate works because delegates compare by target and method, not by
		// instance.
		ProjectileManager.OnProjectileHit -= new ProjectileManager.ProjectileHit(ProjectileHitHandler);
		_gameManager = null;
	}

	#endregion

	#region event handlers

	void ProjectileHitHandler (GameObject sender, GameObject collided)
	{
		// Only a projectile hitting the signpost ends the action; other hits are ignored.
		if (collided.tag == "SignpostCollider")
		{
			Stop();
		}
	}

	#endregion
	#region statics

	/// <summary>
	/// Create the specified gameManager.
	/// </summary>
	/// <param name="gameManager">Game manager.</param>
	public static MonitorStartAction Create(GameManager gameManager)
	{
		return new MonitorStartAction()
		{
			_gameManager = gameManager,
		};
	}

	#endregion
	#endregion
}
