/*
 * Base class for the game manager's states: it keeps a reference to its GameManager, names itself
 * from a GameManagerStateType, and offers overridable fixed-step, quit and start-game hooks.
 */
using UnityEngine;

public class AbstractGameManagerState : State {
	protected GameManager _gameManager;

    public AbstractGameManagerState() {
    }

	public GameManager gameManager {
		get { return _gameManager; }
		set { _gameManager = value; }
	}

    public virtual void SetStateTypeName(GameManagerStateType type) {
        _name = type.ToString();
    }

	public virtual void FixedUpdate() {
	}

	public virtual void OnApplicationQuit() {

	}

	public virtual void StartGame() {
        // Raises StartLevel on this state. The transitions registered in GameManager decide where
        // that event leads.
        GenericEventArgs e = new GenericEventArgs(GameManagerStateEventType.StartLevel.ToString());
        HandleEvent(this, e);
	}
}
