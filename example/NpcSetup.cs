using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inspector values of an opponent's controller. The container adds the controller in its own
/// Awake, so they are handed on here, in the Awake that follows.
/// </summary>
public class NpcSetup : MonoBehaviour
{
	public List<NPCActionType> deck = new List<NPCActionType>();
	public List<Transform> stations = new List<Transform>();

	private void Awake()
	{
		NPCPlayerController controller = GetComponent<NPCPlayerController>();
		controller.actionDeck = deck;
		controller.stations = stations;
	}
}
