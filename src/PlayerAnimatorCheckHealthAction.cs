/*
 * A one-shot action that sends the animator an alive or a dead event, chosen by whether health is
 * above zero, and then stops.
 */
using UnityEngine;

public class PlayerAnimatorCheckHealthAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private string _aliveEventName = string.Empty;
	private string _deadEventName = string.Empty;
	
	protected override void OnStart()
	{
		string eventName;
		// Health of exactly zero counts as dead.
		if (_playerAnimator.playerContainer.health > 0) {
			eventName = _aliveEventName;
		} else {
			eventName = _deadEventName;
		}

		// An event type left null at creation keeps its name empty, so that branch raises nothing.
		if (eventName != string.Empty) {
			GenericEventArgs e = new GenericEventArgs(eventName);
			_playerAnimator.HandleEvent(this, e);

			//if animator is Avatar and Avatar is on a vehicle, pass this event to the vehicle
			Transform parent = _playerAnimator.gameObject.transform.parent;
			AbstractPlayerAnimator vehicleAnimator = (parent != null) ? parent.gameObject.GetComponent<AbstractPlayerAnimator>() : null;
			if (vehicleAnimator != null && vehicleAnimator.playerAnimatorType==PlayerAnimatorType.Vehicle)
				vehicleAnimator.HandleEvent(this, e);
		}

		Stop();
	}

	protected override void OnDestroy()
	{
		_playerAnimator = null;
	}

	public static PlayerAnimatorCheckHealthAction Create(AbstractPlayerAnimator _playerAnimator, PlayerAnimatorStateEventType aliveEventType, PlayerAnimatorStateEventType deadEventType)
	{
		PlayerAnimatorCheckHealthAction newAction = new PlayerAnimatorCheckHealthAction();
		newAction._playerAnimator = _playerAnimator;
		if (aliveEventType != null) {
			newAction._aliveEventName = aliveEventType.ToString();
		}
		if (deadEventType != null) {
			newAction._deadEventName = deadEventType.ToString();
		}
		return newAction;
	}
}
