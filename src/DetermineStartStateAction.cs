/*
 * Chooses the game's opening flow: when started, it sends the game manager one event, the tutorial
 * event when gameData.isNewUser is set and the menu event otherwise, then stops at once. Create
 * must supply the game manager before the action starts.
 */
using UnityEngine;

public class DetermineStartStateAction : AbstractAction
{
    // ========= CONSTRUCTORS =========

    public DetermineStartStateAction()
    {

    }

    // ========= PRIVATE / PROTECTED PROPERTIES =========

    private GameManager _gameManager;
    /// <summary>
    /// Both event names stay empty when Create gets a null event type; OnStart does not check them
    /// and still sends whichever name it picks.
    /// </summary>
    private string _startMenuEventName = string.Empty;
    private string _startTutorialEventName = string.Empty;

    // ========= PROTECTED METHODS =========
    protected override void OnStart()
    {
        if (_gameManager.gameData.isNewUser) {
            callEvent(_startTutorialEventName);
        } else {
            callEvent(_startMenuEventName);
        }
        Stop();
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    // ========= PRIVATE METHODS =========
    private void callEvent(string eventName)
    {
        // Wraps the name in GenericEventArgs and hands it to the game manager's HandleEvent with
        // this action as sender.
        GenericEventArgs gameManagerEventArgs = new GenericEventArgs(eventName);
        _gameManager.HandleEvent(this, gameManagerEventArgs);
    }

    // ========= PUBLIC / STATIC METHODS =========
    public static DetermineStartStateAction Create(GameManager gameManager, GameManagerStateEventType startMenuEventType, GameManagerStateEventType startTutorialEventType)
    {
        DetermineStartStateAction instance = new DetermineStartStateAction();
        instance._gameManager = gameManager;

        if (startMenuEventType != null) {
            instance._startMenuEventName = startMenuEventType.ToString();
        }
        if (startTutorialEventType != null) {
            instance._startTutorialEventName = startTutorialEventType.ToString();
        }
        return instance;
    }
}
