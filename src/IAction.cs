/// <summary>
/// Contract for an action that can start, stop, report completion and belong to a container.
/// </summary>
public interface IAction : IUpdatable
{
	bool isComplete {get;}
	IActionContainer parent {get; set;}

	void Start();
	void Stop();
	void Destroy();
}
