/// <summary>
/// Declares one playroom item state, DEFAULT, which equals 0.
/// </summary>
public enum PlayroomItemStateType
{
	DEFAULT
}
