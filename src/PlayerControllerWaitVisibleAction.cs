using UnityEngine;

public class PlayerControllerWaitVisibleAction:AbstractAction
{
	private NPCPlayerController _playerController;

	/// <summary>
	/// Finishes once any Renderer of the opponent is visible. An opponent with no renderer counts
	/// as visible.
	/// </summary>
	protected override void OnStart ()
	{
		CheckVisible();
	}

	protected override void OnFixedUpdate ()
	{
		CheckVisible();
	}

	private void CheckVisible ()
	{
		Renderer[] renderers = _playerController.playerContainer.GetComponentsInChildren<Renderer>();

		if(renderers.Length <= 0)
		{
			Stop();
			return;
		}

		foreach(Renderer renderer in renderers)
		{
			if(renderer.isVisible)
			{
				Stop();
				return;
			}
		}
	}

	protected override void OnDestroy ()
	{
		_playerController = null;
	}

	public static PlayerControllerWaitVisibleAction Create(NPCPlayerController playerController)
	{
		PlayerControllerWaitVisibleAction action = new PlayerControllerWaitVisibleAction();

		action._playerController = playerController;

		return action;
	}

}
