/// <summary>
/// Raises the named event on the handler (a state or a controller), then stops.
/// </summary>
public class CallEventAction : AbstractAction
{
	private IEventHandler _handler;
	private string _eventName;

	protected override void OnStart()
	{
		_handler.HandleEvent(this, new GenericEventArgs(_eventName));
		Stop();
	}

	protected override void OnDestroy()
	{
		_handler = null;
	}

	public static CallEventAction Create(IEventHandler handler, string eventName)
	{
		return new CallEventAction {_handler = handler, _eventName = eventName};
	}
}
