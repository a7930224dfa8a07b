using UnityEngine;

/// <summary>
/// The local player on the mouse: moving it aims, the left button throws.
/// </summary>
public class MousePlayerController : LocalPlayerController
{
	protected override void SetControllerType()
	{
		_controllerType = PlayerControllerType.Mouse;
	}

	protected override void UpdateInput()
	{
		// The throw goes along the aim's -forward, so a positive x angle aims up: mouse up is up.
		playerAnimator.SetRotateVector(new Vector3(Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0f));

		if(Input.GetMouseButtonDown(0))
		{
			playerAnimator.Attack();
		}
	}
}
