/// <summary>
/// Chosen in the inspector. None adds no animator.
/// </summary>
public enum PlayerAnimatorType
{
	None,
	Avatar,
	FirstPerson,
	Vehicle
}
