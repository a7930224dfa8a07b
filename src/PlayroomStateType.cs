/// <summary>
/// Declares one playroom state, DEFAULT, which equals 0.
/// </summary>
public enum PlayroomStateType
{
	DEFAULT
}
