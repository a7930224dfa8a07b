/*
 * Holds a player's named states in a dictionary and forwards input, physics and Unity lifecycle
 * calls to whichever one is current. Awake finds the player container and a child Animator, seeds
 * the animator's health parameter, then calls two virtual hooks. Subclasses override those hooks
 * to set their type and register their states. Each forwarding method does nothing until a current
 * state exists and is a PlayerAnimatorState. The static AddComponent picks the concrete subclass
 * from a PlayerAnimatorType value.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbstractPlayerAnimator : MonoBehaviour, IStateManager
{
	// member variables
	protected PlayerAnimatorType _playerAnimatorType;
	public PlayerAnimatorType playerAnimatorType {
		get { return _playerAnimatorType; }
	}

	public AbstractPlayerContainer playerContainer;
	public Animator animator;

	protected IState _currentState;
	/// <summary>
	/// Keyed by IState.Name. AddState uses Dictionary.Add, so registering a second state with an
	/// existing name throws.
	/// </summary>
	protected Dictionary<string, IState> stateDictionary = new Dictionary<string, IState>();
	protected string _startStateType;
	protected Transform _moveTarget;
	protected Vector3 _translateVector;
	protected Vector3 _rotateVector;
	protected Collision _lastCollision;





	// monobehaviour lifecycle
	private void Awake()
	{
		// Requires an AbstractPlayerContainer on the same GameObject; the health write below reads
		// from it unconditionally.
		playerContainer = GetComponent<AbstractPlayerContainer>();
		// Takes the first Animator on this object or its children. If it sits on the UI layer it
		// is dropped, leaving animator null so later animator writes are skipped.
		animator = GetComponentInChildren<Animator>();
		
		// make sure the animator is not attached to the UI GameObject
		if (animator && (animator.gameObject.layer == LayerMask.NameToLayer("UI"))) {
			animator = null;
		}
			
		if (animator != null) {
			animator.SetFloat("health", playerContainer.health);
		}
	
		// The type is set before the state machine is built, so InitStateMachine overrides can
		// already read playerAnimatorType.
		SetPlayerAnimatorType();
		InitStateMachine();
	}

	protected virtual void SetPlayerAnimatorType()
	{
	}
	
	protected virtual void InitStateMachine()
	{
	}

	// IStateManager implementation
	public virtual IState currentState {
		get { return _currentState; }
	}

	// to pull public methods from PlayerAnimatorState
	protected virtual PlayerAnimatorState _currentPlayerAnimatorState {
		// Null when no state is current or the current one is not a PlayerAnimatorState; every
		// forwarding method below then returns without acting.
		get {
			if (_currentState == null) return null;
			return _currentState as PlayerAnimatorState;
		}
	}

	/// <summary>
	/// Returns null for an unknown name instead of throwing.
	/// </summary>
	public virtual IState GetState(string stateType)
	{
		IState state = null;
		if (stateDictionary.ContainsKey(stateType)) {
			state = stateDictionary[stateType];
		}
		return state;
	}

	public virtual string startStateType {
		get { return _startStateType; }
		set { _startStateType = value; }
	}

	/// <summary>
	/// Unknown names are ignored. Switching states stops the old one first. Asking for the state
	/// that is already current skips Stop but still calls Start again, restarting it.
	/// </summary>
	public virtual void SetState(string stateType)
	{
		if (stateDictionary.ContainsKey(stateType)) {
			IState state = stateDictionary[stateType];
			if (_currentState != state) {
				if (_currentState != null) {
					_currentState.Stop();
				}
				_currentState = state;
			}
			_currentState.Start();
		}
	}

	public virtual void AddState(IState state)
	{
		// Links the state back to this manager before registering it, so the state can reach the
		// manager once it is in the dictionary.
		state.stateManager = this;
		stateDictionary.Add(state.Name, state);
	}

	public virtual void RemoveState(IState state)
	{
		state.stateManager = null;
		stateDictionary.Remove(state.Name);
	}

	public virtual void HandleEvent(System.Object sender, GenericEventArgs e)
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.HandleEvent(sender, e);
	}
	
	public virtual Transform moveTarget {
		get { return _moveTarget; }
		set { _moveTarget = value; }
	}

	/// <summary>
	/// Does nothing in this class; moveTarget is only stored by its property.
	/// </summary>
	public virtual void MoveTo(Transform target)
	{

	}

	public virtual Vector3 translateVector {
		get { return _translateVector; }
		set { _translateVector = value; }
	}

	public virtual void SetTranslateVector(Vector3 vector)
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.SetTranslateVector(vector);
	}

	public virtual Vector3 rotateVector {
		get { return _rotateVector; }
		set { _rotateVector = value; }
	}

	public virtual void SetRotateVector(Vector3 vector)
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.SetRotateVector(vector);
	}

	public virtual void Attack()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.Attack();
	}

	public virtual void FireProjectile()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.FireProjectile();
	}

	public virtual void Duck()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.Duck();
	}

	public virtual void Stand()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.Stand();
	}

	public virtual void Taunt()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.Taunt();
	}

	public virtual void Jump()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.Jump();
	}

	public virtual Collision lastCollision {
		get { return _lastCollision; }
		set { _lastCollision = value; }
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.OnCollisionEnter(collision);
	}

	public virtual void Update()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.Update();
	}

	public virtual void FixedUpdate()
	{
		if (_currentPlayerAnimatorState == null) return;
		_currentPlayerAnimatorState.FixedUpdate();
	}

	/// <summary>
	/// Unity's destroy callback routes through the public virtual Destroy, so subclass overrides
	/// also run on teardown.
	/// </summary>
	private void OnDestroy()
	{
		Destroy();
	}

	/// <summary>
	/// Destroys every registered state but leaves them all in the dictionary; only the
	/// current-state reference is cleared.
	/// </summary>
	public virtual void Destroy()
	{
		foreach(KeyValuePair<string, IState> stateEntry in stateDictionary) {
			IState state = stateEntry.Value;
			state.Destroy();
		}
		_currentState = null;
	}

	/// <summary>
	/// Returns null for any type other than Avatar, FirstPerson or Vehicle. On an active target
	/// Unity runs the new component's Awake inside AddComponent, so the target needs its
	/// AbstractPlayerContainer before this call.
	/// </summary>
	public static AbstractPlayerAnimator AddComponent(GameObject target, PlayerAnimatorType type)
	{
		AbstractPlayerAnimator playerAnimator = null;
		if (type == PlayerAnimatorType.Avatar) {
			playerAnimator = target.AddComponent<AvatarPlayerAnimator>();
		} else if (type == PlayerAnimatorType.FirstPerson) {
			playerAnimator = target.AddComponent<FirstPersonPlayerAnimator>();
		} else if (type == PlayerAnimatorType.Vehicle) {
			playerAnimator = target.AddComponent<VehiclePlayerAnimator>();
		}

		return playerAnimator;
	}
}
