/// <summary>
/// Three playroom item kinds, numbered 0 to 2 in order.
/// </summary>
public enum PlayroomItemType
{
	DEFAULT,
	ROOM,
	PLAYER_CONTAINER
}
