/// <summary>
/// Receives an event from a sender together with GenericEventArgs.
/// </summary>
public interface IEventHandler
{
	void HandleEvent(object sender, GenericEventArgs e);
}
