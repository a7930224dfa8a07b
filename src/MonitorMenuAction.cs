/*
 * Waits on the menu for one selection. OnStart subscribes to MenuGridController.SelectHandler and
 * starts the menu music. The first SelectArgs sets the game manager's level index, sends the
 * start-level or tutorial event, and stops the action, whose OnStop unsubscribes.
 */
using UnityEngine;

public class MonitorMenuAction : AbstractAction
{
    // ========= CONSTRUCTORS =========

    public MonitorMenuAction()
    {

    }

    // ========= PRIVATE / PROTECTED PROPERTIES =========

    private GameManager _gameManager;

    private string _startLevelEventName;
    private string _startTutorialEventName;

    // ========= PROTECTED METHODS =========

    /// <summary>
    /// Executes when action starts.
    /// </summary>
    protected override void OnStart()
    {
        // add event listeners
        MenuGridController.SelectHandler += SelectHandler;

        MenuGridController.Instance.StartMusic();
    }

    /// <summary>
    /// Executed when action stops/ends.
    /// </summary>
    protected override void OnStop()
    {
        MenuGridController.SelectHandler -= SelectHandler;
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    // ========= EVENT LISTENERS =========

    private void SelectHandler(System.Object sender, System.EventArgs e)
    {
        MenuGridController.SelectArgs selectEvent = e as MenuGridController.SelectArgs;
        if (selectEvent == null) {
            return;
        }

        // A non-negative index picks a level and a negative one the tutorial. The level index is
        // stored one lower because LoadNextLevelAction adds one before loading; index 2 is stored
        // as 1 and, when loading goes through it, levelDatas[2] is loaded, and the tutorial's -1
        // likewise becomes 0.
        if (selectEvent.index >= 0) {
            if (_startLevelEventName != null)
            {
                _gameManager.currentLevelIndex = selectEvent.index - 1;
                GenericEventArgs gameManagerEventArgs = new GenericEventArgs(_startLevelEventName);
                _gameManager.HandleEvent(this, gameManagerEventArgs);
            }
        } else {
            if (_startTutorialEventName != null) {
                _gameManager.currentLevelIndex = -1;
                GenericEventArgs gameManagerEventArgs = new GenericEventArgs(_startTutorialEventName);
                _gameManager.HandleEvent(this, gameManagerEventArgs);
            }
        }

        // Runs for every SelectArgs, even when the needed event name is null and nothing was sent,
        // so any selection ends the wait.
        Stop();
    }

    // ========= PUBLIC / STATIC METHODS =========
    public static MonitorMenuAction Create(GameManager gameManager)
    {
        // Leaves both event names null, so a selection sends no event and leaves currentLevelIndex
        // unchanged; it only stops the action.
        MonitorMenuAction instance = new MonitorMenuAction();
        instance._gameManager = gameManager;
        return instance;
    }

    public static MonitorMenuAction Create(GameManager gameManager, GameManagerStateEventType startLevelEventType, GameManagerStateEventType startTutorialEventType)
    {
        MonitorMenuAction instance = new MonitorMenuAction();
        instance._gameManager = gameManager;

        if (startLevelEventType != null) {
            instance._startLevelEventName = startLevelEventType.ToString();
        }
        if (startTutorialEventType != null) {
            instance._startTutorialEventName = startTutorialEventType.ToString();
        }
        return instance;
    }
}
