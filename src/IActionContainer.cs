/// <summary>
/// Holds actions, optionally inserted at an index, and is told when each one completes.
/// </summary>
public interface IActionContainer
{
	//methods
	void AddAction(IAction action);
	void AddAction(IAction action, int index);
	void RemoveAction(IAction action);
	void ActionComplete(IAction action);
}
