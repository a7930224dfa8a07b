public class PlayerControllerFindEnemyAction:AbstractAction
{
	private NPCPlayerController _playerController;

	/// <summary>
	/// Turns the opponent towards the first enemy still standing and finishes at once; the state
	/// waits for the turn. With no such enemy it raises ActionCancel on the controller instead.
	/// </summary>
	protected override void OnStart ()
	{
		AbstractPlayerContainer playerContainer = _playerController.playerContainer;

		foreach(AbstractPlayerContainer enemy in playerContainer.enemies)
		{
			if(enemy != null && enemy.health > 0)
			{
				playerContainer.rotateTarget = enemy.transform;
				Stop();
				return;
			}
		}

		GenericEventArgs args = new GenericEventArgs(PlayerControllerStateEventType.ActionCancel.ToString());
		_playerController.HandleEvent(this, args);
		// The cancel has usually stopped this action with its state already; Stop then does nothing.
		Stop();
	}

	protected override void OnDestroy ()
	{
		_playerController = null;
	}

	public static PlayerControllerFindEnemyAction Create(NPCPlayerController playerController)
	{
		PlayerControllerFindEnemyAction action = new PlayerControllerFindEnemyAction();

		action._playerController = playerController;

		return action;
	}

}
