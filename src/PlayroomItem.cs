/*
 * Playroom item of DEFAULT type. Create makes a new GameObject named "PlayroomItem" and adds this
 * component to it.
 */
using UnityEngine;

public class PlayroomItem : AbstractPlayroomItem
{
	private void Awake()
	{
		_playroomItemType = PlayroomItemType.DEFAULT;
	}

	public static PlayroomItem Create()
	{
		GameObject go = new GameObject();
		go.name = "PlayroomItem";

		PlayroomItem p = go.AddComponent<PlayroomItem>();

		return p;
	}
}
