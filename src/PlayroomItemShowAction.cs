/*
 * Action that shows a playroom item by enabling every Renderer on it and its descendants. It then
 * calls Stop straight away within OnStart.
 */
using UnityEngine;

public class PlayroomItemShowAction : AbstractAction
{
	private AbstractPlayroomItem _playroomItem;

	public PlayroomItemShowAction()
	{
	
	}

	protected override void OnStart()
	{
		// By default GetComponentsInChildren skips inactive objects, so their renderers are not
		// re-enabled here.
		Renderer[] renderers = _playroomItem.GetComponentsInChildren<Renderer>();

		foreach(Renderer r in renderers)
		{
			r.enabled = true;
		}

		Stop();
	}

	protected override void OnDestroy()
	{
		_playroomItem = null;
	}

	public static PlayroomItemShowAction Create(AbstractPlayroomItem playroomItem)
	{
		return new PlayroomItemShowAction() {_playroomItem = playroomItem};
	}
}
