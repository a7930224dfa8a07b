/// <summary>
/// Entries of an opponent's action deck. Random opens a group of which one entry is chosen.
/// </summary>
public enum NPCActionType
{
	None,
	Random,
	Attack,
	Duck,
	Jump,
	MoveNextStation,
	Pause,
	Taunt,
	WaitVisible
}
