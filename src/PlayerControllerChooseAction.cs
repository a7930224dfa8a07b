/*
 * One-shot action that picks the NPC's next action from its controller's action deck, advances the
 * shared deck index, and sends the matching controller event before stopping. Random entries
 * bracket groups, and one entry is drawn at random from each group.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerControllerChooseAction:AbstractAction
{
	private NPCPlayerController _playerController;
	private float _value;

    public PlayerControllerChooseAction()
    {
    }
	
	protected override void OnStart ()
	{
		ChooseAction();
	}

	private void ChooseAction ()
	{
		if(_playerController.actionDeck != null)
		{
			int deckCount = _playerController.actionDeck.Count;
			
			// An empty deck yields None, which maps to SleepRequest. With no deck at all,
			// MoveNextStation is sent instead.
			if(deckCount <= 0)
			{
				CallActionEvent(NPCActionType.None);
				return;
			}

			// The index wraps to 0 once it runs past the end, so the deck repeats.
			if(_playerController.actionDeckIndex >= deckCount)
			{
				_playerController.actionDeckIndex = 0;
			}
			
			NPCActionType nextActionType = _playerController.actionDeck[_playerController.actionDeckIndex];
			
			if(nextActionType != NPCActionType.Random)
			{
				_playerController.actionDeckIndex++;
				CallActionEvent(nextActionType);
				return;
			}
			else
			{
				//Copy whole actions, until Random type found again
				List<NPCActionType> actions = new List<NPCActionType>();
				
				int i = _playerController.actionDeckIndex + 1;
				
				for(; i < deckCount; i++)
				{
					nextActionType = _playerController.actionDeck[i];
					
					if(nextActionType == NPCActionType.Random)
					{
						break;
					}
					
					actions.Add(nextActionType);
				}
				
				// This also skips the closing Random. Example: the deck [Attack, Random, Duck,
				// Taunt, Random, Pause] at index 1 draws from Duck and Taunt and sets the index to
				// 5, so Pause comes next. A group that runs to the end leaves the index at
				// Count+1, which wraps on the next call.
				_playerController.actionDeckIndex = i + 1;
				
				if(actions.Count > 0)
				{
					int chosenIndex = Random.Range(0, actions.Count);
					nextActionType = actions[chosenIndex];
				}
				else
				{
					// Two Random entries in a row give an empty pool, which yields None and
					// therefore SleepRequest.
					nextActionType = NPCActionType.None;
				}
				
				CallActionEvent(nextActionType);
				
				return;
			}
		}
		else
		{
			CallActionEvent(NPCActionType.MoveNextStation);
		}
	}

	
	private void CallActionEvent(NPCActionType npcActionType)
	{
		PlayerControllerStateEventType type;
		
		switch(npcActionType)
		{
			case NPCActionType.Attack:
				type = PlayerControllerStateEventType.AttackRequest;
				break;
			case NPCActionType.Duck:
				type = PlayerControllerStateEventType.DuckRequest;
				break;
			case NPCActionType.Jump:
				type = PlayerControllerStateEventType.JumpRequest;
				break;
			case NPCActionType.MoveNextStation:
				type = PlayerControllerStateEventType.MoveRequest;
				break;
			case NPCActionType.Pause:
				type = PlayerControllerStateEventType.WaitRequest;
				break;
			case NPCActionType.Taunt:
				type = PlayerControllerStateEventType.TauntRequest;
				break;
			case NPCActionType.WaitVisible:
				type = PlayerControllerStateEventType.WaitVisibleRequest;
				break;
			// None and any type not listed fall through to SleepRequest.
			default:
				type = PlayerControllerStateEventType.SleepRequest;
				break;
		}

		GenericEventArgs args = new GenericEventArgs(type.ToString());
		_playerController.HandleEvent(this, args);
		Stop();
	}
	
	protected override void OnDestroy ()
	{
		_playerController = null;
	}

    public static PlayerControllerChooseAction Create(NPCPlayerController playerController)
    {
		PlayerControllerChooseAction action = new PlayerControllerChooseAction();

		action._playerController = playerController;
		
		return action;
    }

}
