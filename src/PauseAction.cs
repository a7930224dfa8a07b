using UnityEngine;

/// <summary>
/// Stops after the given seconds of game time, so it stands still while the game is paused.
/// </summary>
public class PauseAction : AbstractAction
{
	private float _seconds;
	private float elapsedTime;

	protected override void OnStart()
	{
		elapsedTime = 0;
	}

	protected override void OnUpdate()
	{
		elapsedTime += Time.deltaTime;
		if(elapsedTime >= _seconds)
		{
			Stop();
		}
	}

	public static PauseAction Create(float seconds)
	{
		return new PauseAction {_seconds = seconds};
	}
}
