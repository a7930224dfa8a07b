/*
 * Action that deletes a given playroom item when started. Start calls Stop first, then destroys
 * the item and drops the reference, so a second Start would hit a null item.
 */
using UnityEngine;

public class PlayroomItemDeleteAction : AbstractAction
{
	private AbstractPlayroomItem _playroomItem;

	public PlayroomItemDeleteAction()
	{
	
	}

	public override void Start()
	{
		Stop();
		_playroomItem.Destroy();
		_playroomItem = null;
	}

	protected override void OnDestroy()
	{
		_playroomItem = null;
	}

	public static PlayroomItemDeleteAction Create(AbstractPlayroomItem playroomItem)
	{
		return new PlayroomItemDeleteAction() {_playroomItem = playroomItem};
	}
}
