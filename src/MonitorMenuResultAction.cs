using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Monitor menu result action.
/// </summary>
public class MonitorMenuResultAction : AbstractAction
{
	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		// The event is static, so OnStop must remove the handler. Otherwise a later completion
		// would reach this stopped action.
		MenuResult.CompleteHandler += CompleteHandler;
	}

	protected override void OnStop()
	{
		MenuResult.CompleteHandler -= CompleteHandler;
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
	}

	#endregion

	#region event handlers

	private void CompleteHandler(object sender, EventArgs e)
	{
		// Any completion ends the action; the sender and args are not inspected.
		Stop();
	}

	#endregion
	#region statics

	/// <summary>
	/// Create the specified gameManager.
	/// </summary>
	/// <param name="gameManager">Game manager.</param>
	public static MonitorMenuResultAction Create(GameManager gameManager)
	{
		return new MonitorMenuResultAction()
		{
		};
	}

	#endregion
	#endregion
}
