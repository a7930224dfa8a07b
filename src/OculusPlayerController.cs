using UnityEngine;

/// <summary>
/// The local player in a headset: the aim follows the gaze of the main camera, a touchpad tap
/// (mouse button 0) throws.
/// </summary>
public class OculusPlayerController : LocalPlayerController
{
	protected override void SetControllerType()
	{
		_controllerType = PlayerControllerType.Oculus;
	}

	protected override void UpdateInput()
	{
		playerAnimator.SetRotateVector(GetGazeRotateVector());

		if(Input.GetMouseButtonDown(0))
		{
			playerAnimator.Attack();
		}
	}

	/// <summary>
	/// The turn that brings the aim onto the gaze in one fixed step. The aim throws along its
	/// -forward, so it must face the opposite way to the head: pitch negated, yaw turned by 180.
	/// Zero with no camera or no aim transform.
	/// </summary>
	private Vector3 GetGazeRotateVector()
	{
		Camera mainCamera = Camera.main;
		Transform aimTransform = playerContainer.projectileAimTransform;

		if(mainCamera == null || aimTransform == null)
		{
			return Vector3.zero;
		}

		Vector3 headAngles = mainCamera.transform.eulerAngles;
		Vector3 aimAngles = aimTransform.eulerAngles;
		Vector3 wantedAngles = new Vector3(-headAngles.x, headAngles.y + 180f, 0f);

		return new Vector3(Mathf.DeltaAngle(aimAngles.x, wantedAngles.x), Mathf.DeltaAngle(aimAngles.y, wantedAngles.y), 0f);
	}
}
