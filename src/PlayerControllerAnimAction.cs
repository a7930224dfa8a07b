/*
 * One-shot action that calls an NPC controller's animator method, chosen by name, then stops
 * within the same OnStart call.
 */
using UnityEngine;

public class PlayerControllerAnimAction:AbstractAction
{
	private NPCPlayerController _playerController;
	private string _methodName;
	
    public PlayerControllerAnimAction()
    {
    }

	protected override void OnStart ()
	{
		// A missing controller or animator ends the action without any call.
		if(!_playerController || !_playerController.playerAnimator)
		{
			Stop();
			return;
		}

		// Names other than Attack, Duck, Stand and Taunt call nothing, but the action still stops.
		switch (_methodName)
		{
		case "Attack":
			_playerController.playerAnimator.Attack();
			break;
		case "Duck":
			_playerController.playerAnimator.Duck();
			break;
		case "Stand":
			_playerController.playerAnimator.Stand();
			break;
		case "Taunt":
			_playerController.playerAnimator.Taunt();
			break;
		
		}

		Stop();
	}
	
	protected override void OnDestroy ()
	{
		_playerController = null;
	}

    public static PlayerControllerAnimAction Create(NPCPlayerController playerController, string methodName)
    {
		PlayerControllerAnimAction action = new PlayerControllerAnimAction();

		action._playerController = playerController;
		action._methodName = methodName;
		
		return action;
    }

}
