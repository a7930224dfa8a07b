using System.Collections.Generic;

/// <summary>
/// Runs its actions in order: the next one starts when the current one completes. A completion
/// that arrives after Stop, or from an action that is not the current one, is ignored.
/// </summary>
public class ActionLayer : IActionContainer
{
	private List<IAction> actions = new List<IAction>();
	private int currentIndex = -1;
	private bool isRunning;

	public void AddAction(IAction action)
	{
		AddAction(action, actions.Count);
	}

	public void AddAction(IAction action, int index)
	{
		action.parent = this;
		actions.Insert(index, action);
	}

	public void RemoveAction(IAction action)
	{
		actions.Remove(action);
		action.parent = null;
	}

	public void ActionComplete(IAction action)
	{
		if(!isRunning || currentIndex < 0 || currentIndex >= actions.Count || actions[currentIndex] != action)
		{
			return;
		}
		StartAction(currentIndex + 1);
	}

	public void Start()
	{
		Stop();
		isRunning = true;
		StartAction(0);
	}

	public void Stop()
	{
		isRunning = false;
		if(currentIndex >= 0 && currentIndex < actions.Count)
		{
			IAction action = actions[currentIndex];
			currentIndex = -1;
			action.Stop();
		}
		currentIndex = -1;
	}

	public void Destroy()
	{
		isRunning = false;
		currentIndex = -1;
		foreach(IAction action in actions)
		{
			action.Destroy();
		}
	}

	private void StartAction(int index)
	{
		currentIndex = index;
		if(index >= actions.Count)
		{
			isRunning = false;
			return;
		}
		actions[index].Start();
	}
}
