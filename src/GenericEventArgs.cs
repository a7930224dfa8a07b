using System;

/// <summary>
/// An event named by type, the string that state transitions are registered under.
/// </summary>
public class GenericEventArgs : EventArgs
{
	public readonly string type;

	public GenericEventArgs(string type)
	{
		this.type = type;
	}
}
