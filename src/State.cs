using System.Collections.Generic;

/// <summary>
/// A registered event moves the state manager to the target state; an unknown event does nothing.
/// The event is handled whether or not this is the current state.
/// </summary>
public class State : IState
{
	protected string _name = string.Empty;
	protected IStateManager _stateManager;
	protected ActionPlayer _actionPlayer = new ActionPlayer();
	protected Dictionary<string, string> transitions = new Dictionary<string, string>();

	public State()
	{
	}

	public State(string name)
	{
		_name = name;
	}

	public string Name
	{
		get {return _name;}
	}

	public IStateManager stateManager
	{
		get {return _stateManager;}
		set {_stateManager = value;}
	}

	public ActionPlayer actionPlayer
	{
		get {return _actionPlayer;}
	}

	public void AddTransition(string eventName, string stateName)
	{
		transitions[eventName] = stateName;
	}

	public virtual void HandleEvent(object sender, GenericEventArgs e)
	{
		string stateName;
		if(_stateManager != null && transitions.TryGetValue(e.type, out stateName))
		{
			_stateManager.SetState(stateName);
		}
	}

	/// <summary>
	/// Runs the actions again from the first one, stopping whatever still runs.
	/// </summary>
	public virtual void Start()
	{
		_actionPlayer.Start();
	}

	public virtual void Stop()
	{
		_actionPlayer.Stop();
	}

	public virtual void Destroy()
	{
		_actionPlayer.Destroy();
	}
}
