/// <summary>
/// A named state of a state machine: its transitions map event names to state names, and its
/// actionPlayer runs the state's actions between Start and Stop.
/// </summary>
public interface IState : IEventHandler
{
	string Name {get;}
	IStateManager stateManager {get; set;}
	ActionPlayer actionPlayer {get;}

	void AddTransition(string eventName, string stateName);
	void Start();
	void Stop();
	void Destroy();
}
