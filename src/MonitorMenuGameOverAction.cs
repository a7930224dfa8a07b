using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Monitor menu game over action.
/// </summary>
public class MonitorMenuGameOverAction : AbstractAction
{
	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		// The event is static, so OnStop must remove the handler. Otherwise a later click would
		// reach this stopped action.
		MenuGameOverController.ClickHandler += ClickHandler;
	}

	protected override void OnStop()
	{
		MenuGameOverController.ClickHandler -= ClickHandler;
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
	}

	#endregion

	#region event handlers

	private void ClickHandler(object sender, EventArgs e)
	{
		// Any click ends the action; the sender and args are not inspected.
		Stop();
	}

	#endregion
	#region statics

	/// <summary>
	/// Create the specified gameManager.
	/// </summary>
	/// <param name="gameManager">Game manager.</param>
	public static MonitorMenuGameOverAction Create(GameManager gameManager)
	{
		return new MonitorMenuGameOverAction()
		{
		};
	}

	#endregion
	#endregion
}
