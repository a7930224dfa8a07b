/// <summary>
/// Chosen in the inspector. None adds no controller, as for a sled.
/// </summary>
public enum PlayerControllerType
{
	None,
	Keyboard,
	Mouse,
	NPC,
	Oculus
}
