/*
 * Base component for playroom items. It keeps states in a dictionary keyed by name and tracks one
 * current state. Incoming events are forwarded to that state. AddState links each state back to
 * this manager before registering it. SetState switches states by name, stopping the old one
 * before starting the new one. Destroy tears down every registered state and then this item's
 * GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractPlayroomItem : MonoBehaviour, IPlayroomItem, IEventHandler, IStateManager
{
	protected IPlayroomItem _parent;
	protected Dictionary<string, IState> stateDictionary = new Dictionary<string, IState>();
	protected IState _currentState;
	protected string _startStateType;
	protected bool _isReady;
	protected GameObject _mainGameObject;

	protected PlayroomItemType _playroomItemType = PlayroomItemType.DEFAULT;

	public IPlayroomItem parent
    {
        get
        {
            return _parent;
        }

        set
        {
            _parent = value;
        }
    }

	public virtual PlayroomItemType PlayroomItemType
	{
		get {return _playroomItemType;}
	}

	public virtual void HandleEvent(object sender, GenericEventArgs e)
	{
		if(_currentState != null)
		{
			_currentState.HandleEvent(sender, e);
		}
	}

	public virtual void Destroy()
	{
		// Every registered state is destroyed, not only the current one, and the dictionary itself
		// is left filled.
		foreach(KeyValuePair<string, IState> pair in stateDictionary)
		{
			IState state = pair.Value;
			state.Destroy();
		}
		
		_currentState = null;
		
		Destroy(_mainGameObject);
		Destroy(gameObject);
	}	

	public IState currentState
	{
		get
		{
			return _currentState;
		}
	}

	public IState GetState(string stateType)
	{
		IState state = null;

		if(stateDictionary.ContainsKey(stateType))
		{
			state = stateDictionary[stateType];
		}

		return state;
	}

	public string startStateType
	{
		get {return _startStateType;}
		set {_startStateType = value;}
	}

	/// <summary>
	/// An unknown name does nothing. Passing the current state's name skips Stop but still calls
	/// Start on it again.
	/// </summary>
	public virtual void SetState(string stateType)
	{
		if(stateDictionary.ContainsKey(stateType))
		{
			IState newState = stateDictionary[stateType];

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
        // Dictionary.Add throws if a state with the same Name is already registered, so state
        // names must be unique per item.
        stateDictionary.Add(state.Name, state);
	}

	public virtual void RemoveState(IState state)
	{
		state.stateManager = null;
		stateDictionary.Remove(state.Name);
	}

	public virtual bool isReady
	{
		get
		{
			return _isReady;
		}
	}

	public virtual GameObject mainGameObject
	{
		get
		{
			return _mainGameObject;
		}

		set
		{
			_mainGameObject = value;
		}
	}
}
