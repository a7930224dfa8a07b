/// <summary>
/// Holds states by name and switches between them; a state asks its manager for the target of a
/// transition.
/// </summary>
public interface IStateManager
{
	IState GetState(string stateType);
	void SetState(string stateType);
	void AddState(IState state);
	void RemoveState(IState state);
}
