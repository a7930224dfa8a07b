using UnityEngine;

/// <summary>
/// The local player on the mouse: moving it aims, the left button throws. Asleep until the game
/// sends AwakenRequest.
/// </summary>
public class MousePlayerController : AbstractPlayerController
{
	protected override void SetControllerType()
	{
		_controllerType = PlayerControllerType.Mouse;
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
	/// Input only counts in Default. Asleep, the vectors are held at zero so the aim stays put.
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

		// The throw goes along the aim's -forward, so a positive x angle aims up: mouse up is up.
		playerAnimator.SetRotateVector(new Vector3(Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0f));

		if(Input.GetMouseButtonDown(0))
		{
			playerAnimator.Attack();
		}
	}
}
