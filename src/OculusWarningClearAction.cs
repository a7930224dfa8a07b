using UnityEngine;

/// <summary>
/// Oculus warning clear action.
/// </summary>
public class OculusWarningClearAction : AbstractAction
{
	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the update event.
	/// </summary>
	protected override void OnUpdate()
	{
		// The action ends on its first update.
		Stop();
	}

	#endregion

	#region statics

	/// <summary>
	/// Create the action.
	/// </summary>
	public static OculusWarningClearAction Create()
	{
		return new OculusWarningClearAction(){};
	}

	#endregion
	#endregion
}
