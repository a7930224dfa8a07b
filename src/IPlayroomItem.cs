/// <summary>
/// An item of a playroom that reports its PlayroomItemType and can be destroyed.
/// </summary>
public interface IPlayroomItem
{
	PlayroomItemType PlayroomItemType {get;}
	void Destroy();
}
