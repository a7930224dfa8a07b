/*
 * Action that hides a playroom item by disabling every Renderer on it and its descendants. It then
 * calls Stop straight away within OnStart.
 */
using UnityEngine;

public class PlayroomItemHideAction : AbstractAction
{
	private AbstractPlayroomItem _playroomItem;

	public PlayroomItemHideAction()
	{
	
	}

	protected override void OnStart()
	{
		// By default GetComponentsInChildren skips inactive objects, so their renderers keep their
		// current enabled state.
		Renderer[] renderers = _playroomItem.GetComponentsInChildren<Renderer>();

		foreach(Renderer r in renderers)
		{
			r.enabled = false;
		}

		Stop();
	}

	protected override void OnDestroy()
	{
		_playroomItem = null;
	}

	public static PlayroomItemHideAction Create(AbstractPlayroomItem playroomItem)
	{
		return new PlayroomItemHideAction() {_playroomItem = playroomItem};
	}
}
