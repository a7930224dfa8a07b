using System.Collections.Generic;

/// <summary>
/// A state's actions in layers. Each layer runs its actions one after another; the layers run
/// side by side. Layer 0 always exists.
/// </summary>
public class ActionPlayer
{
	private List<ActionLayer> layers = new List<ActionLayer>();

	public ActionPlayer()
	{
		CreateLayer();
	}

	public int CreateLayer()
	{
		layers.Add(new ActionLayer());
		return layers.Count - 1;
	}

	public void AddAction(IAction action)
	{
		layers[0].AddAction(action);
	}

	public void AddAction(IAction action, int index, int layer)
	{
		layers[layer].AddAction(action, index);
	}

	public void Start()
	{
		foreach(ActionLayer layer in layers)
		{
			layer.Start();
		}
	}

	public void Stop()
	{
		foreach(ActionLayer layer in layers)
		{
			layer.Stop();
		}
	}

	public void Destroy()
	{
		foreach(ActionLayer layer in layers)
		{
			layer.Destroy();
		}
	}
}
