using UnityEngine;

/// <summary>
/// The local player on the keyboard: the arrows turn and move, Space throws. Asleep until the game
/// sends AwakenRequest.
/// </summary>
public class KeyboardPlayerController : AbstractPlayerController
{
	protected override void SetControllerType()
	{
		_controllerType = PlayerControllerType.Keyboard;
	}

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

		playerAnimator.SetRotateVector(new Vector3(0f, Input.GetAxis("Horizontal"), 0f));
		playerAnimator.SetTranslateVector(new Vector3(0f, 0f, Input.GetAxis("Vertical")));

		if(Input.GetKeyDown(KeyCode.Space))
		{
			playerAnimator.Attack();
		}
	}
}
