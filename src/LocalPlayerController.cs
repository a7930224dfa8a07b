using UnityEngine;

/// <summary>
/// The local player's controllers: asleep until the game sends AwakenRequest, and back to sleep on
/// SleepRequest. Awake, each Update turns the input into the animator's calls.
/// </summary>
public abstract class LocalPlayerController : AbstractPlayerController
{
	protected override void InitStateMachine()
	{
		IState sleepingState = new State(PlayerControllerStateType.Sleeping.ToString());

		sleepingState.AddTransition(PlayerControllerStateEventType.AwakenRequest.ToString(), PlayerControllerStateType.Default.ToString());

		AddState(sleepingState);

		IState defaultState = new State(PlayerControllerStateType.Default.ToString());

		defaultState.AddTransition(PlayerControllerStateEventType.SleepRequest.ToString(), PlayerControllerStateType.Sleeping.ToString());

		AddState(defaultState);

		_startStateType = sleepingState.Name;
	}

	/// <summary>
	/// Input only counts in Default. Asleep, the vectors are held at zero so the player stands still.
	/// </summary>
	private void Update()
	{
		if(playerContainer == null || playerAnimator == null)
		{
			return;
		}

		if(_currentState == null || _currentState.Name != PlayerControllerStateType.Default.ToString())
		{
			playerAnimator.SetRotateVector(Vector3.zero);
			playerAnimator.SetTranslateVector(Vector3.zero);
			return;
		}

		UpdateInput();
	}

	protected abstract void UpdateInput();
}
