/*
 * Base player controller component that runs a string-keyed state machine. Awake fetches the
 * sibling container, then lets subclasses set the controller type and register their states. Start
 * enters the start state, and HandleEvent forwards each event to whichever state is current.
 * AddState makes this controller the stateManager of each state it adds. A static factory attaches
 * the concrete controller that matches a PlayerControllerType.
 */
using System.Collections.Generic;
using UnityEngine;


public class AbstractPlayerController: MonoBehaviour, IStateManager, IEventHandler
{
	protected PlayerControllerType _controllerType;
	public AbstractPlayerContainer playerContainer;

	protected IState _currentState;
	protected string _startStateType;
	/// <summary>
	/// Keyed by IState.Name. Dictionary.Add throws on a duplicate name, so every registered state
	/// needs a distinct one.
	/// </summary>
	protected Dictionary<string, IState> stateDictionary = new Dictionary<string, IState>();
	
    public AbstractPlayerController()
    {
    }
	
	public PlayerControllerType controllerType
	{
		get
		{
			return _controllerType;
		}
	}

	public AbstractPlayerAnimator playerAnimator
	{
		get
		{
			return playerContainer.playerAnimator;
		}
	}
	
	public virtual void Awake()
	{
		// The container is fetched before the two hooks run, so subclass setup can read it.
		playerContainer = GetComponent<AbstractPlayerContainer>();

		SetControllerType();
		InitStateMachine();
	}
	
	/// <summary>
	/// Enters the start state once every Awake has run, so the animator added after the controller
	/// exists.
	/// </summary>
	public virtual void Start()
	{
		// startStateType must be set by now, because SetState passes it to ContainsKey, which
		// throws on null.
		SetState(_startStateType);
	}

	protected virtual void SetControllerType()
	{
	}
	
	protected virtual void InitStateMachine()
	{
	}
	
	public virtual void OnDestroy()
	{
		foreach(KeyValuePair<string, IState> kvp in stateDictionary)
		{
			IState state = kvp.Value;
			state.Destroy();
		}
		
		stateDictionary = null;
		playerContainer = null;
	}
		
	public IState currentState
	{
		get
		{
			return _currentState;
		}
	}
	
	public IState GetState (string stateType)
	{
		IState state = null;
		
		// An unknown name gives null instead of throwing.
		if (stateDictionary.ContainsKey(stateType))
		{
			state = stateDictionary[stateType];
		}
		
		return state;
	}
	
	public string startStateType
	{
		get
		{
			return _startStateType;
		}
		set
		{
			_startStateType = value;
		}
	}
	
	public virtual void SetState(string stateType)
	{
		// An unknown name is ignored and the current state is kept.
		if(stateDictionary.ContainsKey(stateType))
		{
			IState newState = stateDictionary[stateType];
			
			// Stop runs only when the state really changes. Calling SetState with the current
			// state's name skips Stop and just runs Start again, which restarts that state.
			if(_currentState != newState)
			{
				if(_currentState != null)
				{
					_currentState.Stop();
				}
				
				_currentState = newState;
			}

			_currentState.Start();
		}
	}
	
	public virtual void AddState(IState state)
	{
		state.stateManager = this;
		stateDictionary.Add(state.Name, state);
	}
	
	public virtual void RemoveState(IState state)
	{
		state.stateManager = null;
		// Removing a name that was never registered leaves the dictionary unchanged, but the
		// state's stateManager is still cleared.
		stateDictionary.Remove(state.Name);
	}
	
	public virtual void HandleEvent(object sender, GenericEventArgs e)
	{
		if(_currentState == null)
		{
			return;
		}
		
		_currentState.HandleEvent(sender, e);
	}
		
	public static AbstractPlayerController AddComponent(GameObject target, PlayerControllerType type)
    {
		AbstractPlayerController playerController = null;
		
		// Types without a case return null and add no component.
		switch(type)
		{
			case PlayerControllerType.Keyboard:
			{
				playerController = target.AddComponent<KeyboardPlayerController>();
			}
			break;

			case PlayerControllerType.Mouse:
			{
				playerController = target.AddComponent<MousePlayerController>();
			}
			break;
			
			case PlayerControllerType.NPC:
			{
				playerController = target.AddComponent<NPCPlayerController>();
			}
			break;
			
			case PlayerControllerType.Oculus:
			{
				playerController = target.AddComponent<OculusPlayerController>();
			}
			break;
		}
		
		return playerController;
    }

}
