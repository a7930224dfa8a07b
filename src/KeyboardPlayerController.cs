using UnityEngine;

/// <summary>
/// The local player on the keyboard: the arrows turn and move, Space throws.
/// </summary>
public class KeyboardPlayerController : LocalPlayerController
{
	protected override void SetControllerType()
	{
		_controllerType = PlayerControllerType.Keyboard;
	}

	protected override void UpdateInput()
	{
		playerAnimator.SetRotateVector(new Vector3(0f, Input.GetAxis("Horizontal"), 0f));
		playerAnimator.SetTranslateVector(new Vector3(0f, 0f, Input.GetAxis("Vertical")));

		if(Input.GetKeyDown(KeyCode.Space))
		{
			playerAnimator.Attack();
		}
	}
}
