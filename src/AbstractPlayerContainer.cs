/*
 * Holds a player's stats, effect transforms, sound name lists and enemy list, and manages the
 * controller and animator components on the same GameObject. Setting playerControllerType or
 * playerAnimatorType destroys any current component and adds a new one through the matching
 * AddComponent factory. Awake pushes both serialized types through those setters, so each instance
 * gets a controller and an animator at startup, and it records the starting health. Destroy
 * removes both components before the base teardown.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbstractPlayerContainer : AbstractPlayroomItem
{
    protected PlayerType _playerType;
    protected AbstractPlayerController _playerController;
    [SerializeField]
    protected PlayerControllerType _playerControllerType;
    protected AbstractPlayerAnimator _playerAnimator;
    [SerializeField]
    protected PlayerAnimatorType _playerAnimatorType;
    public bool isLocalPlayer;
    /// <summary>
    /// Copy of health taken in Awake, so the starting value stays available after health changes.
    /// </summary>
    protected float _defaultHealth;

    public string gameName = "player";
    public float health = 3f;
    public float speed = 1f;
    public float strength = 1f;
    public Transform projectileAimTransform;
    public Transform projectileSpawnPoint;
    public GameObject projectilePlaceholder;
    public Transform duckPoint;
    public GameObject starParticleSystem;
    public GameObject zzzsParticleSystem;
    public GameObject burstParticleSystem;
    public List<string> soundThrow = new List<string>();
    public List<string> soundWalk = new List<string>();
    public List<string> soundTurn = new List<string>();
    public List<string> soundBlock = new List<string>();
    public List<string> soundHit = new List<string>();
    public List<string> soundBodyFall = new List<string>();
    public List<string> soundDizzy = new List<string>();
    public List<string> soundRecover = new List<string>();
    public List<string> soundLaugh = new List<string>();
    public List<string> soundNearDeath = new List<string>();
    public List<string> soundDeath = new List<string>();
    public Transform translateTarget;
    public Transform rotateTarget;
    public List<AbstractPlayerContainer> enemies = new List<AbstractPlayerContainer>();

    public override PlayroomItemType PlayroomItemType
    {
        get { return PlayroomItemType.PLAYER_CONTAINER; }
    }

    public virtual PlayerType playerType
    {
        get { return _playerType; }
        set { _playerType = value; }
    }
    public virtual AbstractPlayerController playerController
    {
        get { return _playerController; }
        set { _playerController = value; }
    }
    public virtual PlayerControllerType playerControllerType
    {
        get { return _playerControllerType; }
        set
        {
            _playerControllerType = value;
            // The old controller is destroyed whatever its type, as a new one is always added.
            if(playerController != null)
            {
                Destroy(playerController);
            }
            // A component is added even when the type equals the previous one, so assigning the
            // same type replaces the component rather than keeping it.
            playerController = AbstractPlayerController.AddComponent(gameObject, _playerControllerType);
        }
    }
    public virtual AbstractPlayerAnimator playerAnimator
    {
        get { return _playerAnimator; }
        set { _playerAnimator = value; }
    }
    public virtual PlayerAnimatorType playerAnimatorType
    {
        get { return _playerAnimatorType; }
        set
        {
            _playerAnimatorType = value;
            // Same rule as the controller: the old animator goes before another is added.
            if(playerAnimator != null)
            {
                Destroy(playerAnimator);
            }
            playerAnimator = AbstractPlayerAnimator.AddComponent(gameObject, _playerAnimatorType);
        }
    }

    public virtual float defaultHealth
    {
        get { return _defaultHealth; }
        set { _defaultHealth = value; }
    }
    public override GameObject mainGameObject
    {
        get { return _mainGameObject; }
        set
        {
            // The old object is destroyed only when old and new are both non-null and differ.
            // Assigning null just drops the reference, and assigning the same object keeps it.
            if (_mainGameObject != null )
            {
                if (value != null)
                {
                    if (_mainGameObject != value)
                    {
                        Destroy(_mainGameObject);
                    }
                }
            }
            _mainGameObject = value;
        }
    }
    /// <summary>
    /// The fields are nulled after Destroy because Unity removes components only at the end of the
    /// frame.
    /// </summary>
    public override void Destroy()
    {
        Destroy(_playerAnimator);
        _playerAnimator = null;
        Destroy(_playerController);
        _playerController = null;
        base.Destroy();
    }

    private void Awake()
    {
        _playroomItemType = PlayroomItemType.PLAYER_CONTAINER;
        // Assigning the field to its own property runs the setter, which builds the component from
        // the serialized type. No controller exists yet, so nothing is destroyed first.
        playerControllerType = _playerControllerType;
        playerAnimatorType = _playerAnimatorType;
        // Serialized values are already loaded here, so a health of 3 in the inspector gives a
        // defaultHealth of 3.
        defaultHealth = health;
    }
}
