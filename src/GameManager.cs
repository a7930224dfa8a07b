/*
 * Runs the game's top-level flow as a string-keyed state machine on one MonoBehaviour, reachable
 * through the static Instance. Start builds eight states, each with a transition table from event
 * names to target state names and a list of actions, then enters the init state. Events reaching
 * HandleEvent and fixed-step ticks go only to the current state. SetState stops the old state
 * before starting the new one. The public fields hold shared scene objects and game data, and
 * every action that needs the manager is given this instance when created.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour, IStateManager, IEventHandler {
    public CameraFadeController cameraFadeController;
    
    public Playroom currentPlayroom;
    public int currentLevelIndex = -1;

    public LevelScoreData lastLevelScoreData;

    public string mainMenuPlayroomName = string.Empty;
    public string mainMenuSceneName = string.Empty;

    public GameData defaultGameData;
    public GameData gameData;

    public AbstractPlayerContainer localPlayerContainer;

    /// <summary>
    /// Set in Awake, so other scripts can use it from their own Start onward. A second GameManager
    /// would overwrite it.
    /// </summary>
    public static GameManager Instance;

    /// <summary>
    /// Null until the final SetState in InitStateMachine. HandleEvent, FixedUpdate and
    /// OnApplicationQuit check for null; StartGame does not.
    /// </summary>
    protected AbstractGameManagerState _currentState;

    /// <summary>
    /// Keyed by each state's Name, which transition targets and SetState look up. Names must be
    /// unique because AddState uses Dictionary.Add.
    /// </summary>
    protected Dictionary<string, AbstractGameManagerState> stateDictionary = new Dictionary<string, AbstractGameManagerState>();

    private void Awake() {
        // Asks Unity to render at 60 frames per second.
        Application.targetFrameRate = 60;
        Instance = this;
    }

    // Use this for initialization
    private void Start() {
        // Keeps the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The state setup reads localPlayerContainer.playerController, so that container must
        // already be assigned here or the build throws.
        InitStateMachine();
    }

    public void StartGame () {
        // Calling this before Start has built the machine throws, because _currentState is still
        // null.
        _currentState.StartGame();
    }

    /// <summary>
    /// Each state is created, given its event-to-state transitions and its action list, then
    /// registered. Targets are names, so a state can point to one that is built later.
    /// </summary>
    private void InitStateMachine() {
        GameManager gameManager = this;

        IState initState = GameManagerState.Create(GameManagerStateType.InitState, gameManager);

        initState.AddTransition(GameManagerStateEventType.StartTutorial.ToString(), GameManagerStateType.TutorialState.ToString());
        initState.AddTransition(GameManagerStateEventType.StartMenu.ToString(), GameManagerStateType.MainMenuState.ToString());

    	// Level data is loaded before DetermineStartStateAction runs. Both events it is given,
    	// StartMenu and StartTutorial, have transitions above.
    	initState.actionPlayer.AddAction(LoadLevelDataAction.Create(gameManager)); 
    	initState.actionPlayer.AddAction(DetermineStartStateAction.Create(gameManager, GameManagerStateEventType.StartMenu, GameManagerStateEventType.StartTutorial));

        gameManager.AddState(initState);

        IState tutorialState = GameManagerState.Create(GameManagerStateType.TutorialState, gameManager);

        tutorialState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.LoadLevelState.ToString());
        // StartLevel leads back to this same state. SetState then calls Start again without Stop,
        // so the tutorial restarts.
        tutorialState.AddTransition(GameManagerStateEventType.StartLevel.ToString(), GameManagerStateType.TutorialState.ToString());
        tutorialState.AddTransition(GameManagerStateEventType.CancelLevel.ToString(), GameManagerStateType.CancelLevelState.ToString());
        tutorialState.AddTransition(GameManagerStateEventType.StartMenu.ToString(), GameManagerStateType.MainMenuState.ToString());

        // The tutorial scene load sits between a false fade and a true fade. The player is then
        // woken and the tutorial is monitored. A false fade and a save follow, and the list ends
        // with ActionComplete.
        tutorialState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
		tutorialState.actionPlayer.AddAction(PauseAction.Create(1f));

        tutorialState.actionPlayer.AddAction(LoadSceneAction.Create(gameManager, "tutorial"));

        tutorialState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));

    	tutorialState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.AwakenRequest.ToString())); 
        tutorialState.actionPlayer.AddAction(MonitorTutorialAction.Create(gameManager));

		tutorialState.actionPlayer.AddAction(PauseAction.Create(0.75f));
        tutorialState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));

        tutorialState.actionPlayer.AddAction(SaveLevelDataAction.Create(gameManager));        

		tutorialState.actionPlayer.AddAction(PauseAction.Create(0.75f));

        // Raised on the tutorial state itself, whose ActionComplete transition leads to
        // LoadLevelState.
        tutorialState.actionPlayer.AddAction(CallEventAction.Create(tutorialState, GameManagerStateEventType.ActionComplete.ToString()));

        gameManager.AddState(tutorialState);

        // This state has no ActionComplete transition. The menu leaves only on StartLevel or
        // StartTutorial, the two events MonitorMenuAction is given.
        IState mainMenuState = GameManagerState.Create(GameManagerStateType.MainMenuState, gameManager);

        mainMenuState.AddTransition(GameManagerStateEventType.StartLevel.ToString(), GameManagerStateType.LoadLevelState.ToString());
        mainMenuState.AddTransition(GameManagerStateEventType.StartTutorial.ToString(), GameManagerStateType.TutorialState.ToString());

    	mainMenuState.actionPlayer.AddAction(InitMenuAction.Create(gameManager)); 
        mainMenuState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));
        mainMenuState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));
    	mainMenuState.actionPlayer.AddAction(MonitorMenuAction.Create(gameManager, GameManagerStateEventType.StartLevel, GameManagerStateEventType.StartTutorial));

        gameManager.AddState(mainMenuState);

        // The title scene is loaded and held for 3 s between fades, then LoadNextLevelAction runs.
        // The closing ActionComplete moves on to PlayLevelState.
        IState loadLevelState = GameManagerState.Create(GameManagerStateType.LoadLevelState, gameManager);

        loadLevelState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.PlayLevelState.ToString());
        // Cancelling while loading goes straight to the main menu and does not pass through
        // CancelLevelState.
        loadLevelState.AddTransition(GameManagerStateEventType.CancelLevel.ToString(), GameManagerStateType.MainMenuState.ToString());

        loadLevelState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));
        loadLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
		loadLevelState.actionPlayer.AddAction(PauseAction.Create(1f));
    	
    	loadLevelState.actionPlayer.AddAction(LoadTitleSceneAction.Create(gameManager));

        loadLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));

    	loadLevelState.actionPlayer.AddAction(PauseAction.Create(3f));

        loadLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
		loadLevelState.actionPlayer.AddAction(PauseAction.Create(1f));

    	loadLevelState.actionPlayer.AddAction(LoadNextLevelAction.Create(gameManager));
        loadLevelState.actionPlayer.AddAction(CallEventAction.Create(loadLevelState, GameManagerStateEventType.ActionComplete.ToString()));

       	gameManager.AddState(loadLevelState);

        // MonitorLevelAction is given LevelComplete and LevelFail, which lead to ShowResultsState
        // and GameOverState. StartLevel reloads through LoadLevelState, and CancelLevel goes to
        // CancelLevelState.
        IState playLevelState = GameManagerState.Create(GameManagerStateType.PlayLevelState, gameManager);

        playLevelState.AddTransition(GameManagerStateEventType.LevelComplete.ToString(), GameManagerStateType.ShowResultsState.ToString());
        playLevelState.AddTransition(GameManagerStateEventType.LevelFail.ToString(), GameManagerStateType.GameOverState.ToString());
        playLevelState.AddTransition(GameManagerStateEventType.StartLevel.ToString(), GameManagerStateType.LoadLevelState.ToString());
        playLevelState.AddTransition(GameManagerStateEventType.CancelLevel.ToString(), GameManagerStateType.CancelLevelState.ToString());

    	playLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));
		playLevelState.actionPlayer.AddAction(PauseAction.Create(0.5f));

		playLevelState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.AwakenRequest.ToString()));
        playLevelState.actionPlayer.AddAction(MonitorLevelAction.Create(gameManager, GameManagerStateEventType.LevelComplete, GameManagerStateEventType.LevelFail));
        
        gameManager.AddState(playLevelState);

        // Sends the player a SleepRequest, then after a pause and a fade loads the level_results
        // scene and waits on MonitorMenuResultAction. Level data is saved before ActionComplete
        // returns to the main menu.
        IState showResultsState = GameManagerState.Create(GameManagerStateType.ShowResultsState, gameManager);

        showResultsState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.MainMenuState.ToString());

        showResultsState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));

        showResultsState.actionPlayer.AddAction(PauseAction.Create(1.5f));
        showResultsState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        showResultsState.actionPlayer.AddAction(PauseAction.Create(1f));

        showResultsState.actionPlayer.AddAction(LoadSceneAction.Create(gameManager, "level_results"));

        showResultsState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));

        showResultsState.actionPlayer.AddAction(MonitorMenuResultAction.Create(gameManager));

        showResultsState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));

        showResultsState.actionPlayer.AddAction(SaveLevelDataAction.Create(gameManager));        

        showResultsState.actionPlayer.AddAction(PauseAction.Create(1f));
        showResultsState.actionPlayer.AddAction(CallEventAction.Create(showResultsState, GameManagerStateEventType.ActionComplete.ToString()));

        gameManager.AddState(showResultsState);

        // Same shape as the results state up to its monitor action, but with the level_fail scene
        // and MonitorMenuGameOverAction, and with no SaveLevelDataAction in its list.
        IState gameOverState = GameManagerState.Create(GameManagerStateType.GameOverState, gameManager);

        gameOverState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.MainMenuState.ToString());

        gameOverState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));

        gameOverState.actionPlayer.AddAction(PauseAction.Create(1.5f));
        gameOverState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        gameOverState.actionPlayer.AddAction(PauseAction.Create(1f));

        gameOverState.actionPlayer.AddAction(LoadSceneAction.Create(gameManager, "level_fail"));

        gameOverState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, true));

        gameOverState.actionPlayer.AddAction(MonitorMenuGameOverAction.Create(gameManager));

        gameOverState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
        gameOverState.actionPlayer.AddAction(PauseAction.Create(1f));
        
        gameOverState.actionPlayer.AddAction(CallEventAction.Create(showResultsState, GameManagerStateEventType.ActionComplete.ToString()));

        
        gameManager.AddState(gameOverState);


        // Sends SleepRequest, fades with false and waits 1 s before ActionComplete returns to the
        // main menu. No level data is saved.
        IState cancelLevelState = GameManagerState.Create(GameManagerStateType.CancelLevelState, gameManager);

        cancelLevelState.AddTransition(GameManagerStateEventType.ActionComplete.ToString(), GameManagerStateType.MainMenuState.ToString());
        
        cancelLevelState.actionPlayer.AddAction(CallEventAction.Create(gameManager.localPlayerContainer.playerController, PlayerControllerStateEventType.SleepRequest.ToString()));
        cancelLevelState.actionPlayer.AddAction(CameraFadeAction.Create(gameManager, false));
		cancelLevelState.actionPlayer.AddAction(PauseAction.Create(1f));
        cancelLevelState.actionPlayer.AddAction(CallEventAction.Create(cancelLevelState, GameManagerStateEventType.ActionComplete.ToString()));

       	gameManager.AddState(cancelLevelState);

        // Runs only after every state is registered, so the init state's actions can reach any
        // target name.
        SetState(initState.Name);
    }

    public AbstractGameManagerState currentState {
        get {
            return _currentState;
        }
    }

    /// <summary>
    /// Returns null for an unregistered name instead of throwing.
    /// </summary>
    public IState GetState(string stateType) {

        IState state = null;

        if (stateDictionary.ContainsKey(stateType)) {
            state = stateDictionary[stateType];
        }

        return state;
    }

    /// <summary>
    /// Unknown names are ignored. Entering the state that is already current skips Stop but still
    /// calls Start, so a transition to the same state restarts it.
    /// </summary>
    public void SetState(string stateType) {

        if (stateDictionary.ContainsKey(stateType)) {
                
                AbstractGameManagerState state = stateDictionary[stateType];
                if (_currentState != state) {
                    if (_currentState != null) {
                        _currentState.Stop();
                    }
                    _currentState = state;
                }
                _currentState.Start();
        }
    }

    public void AddState(IState state) {
        // The state is pointed back at this manager, then stored by Name. A duplicate name throws
        // ArgumentException. A state that is not an AbstractGameManagerState is stored as null.
        state.stateManager = this;
        stateDictionary.Add(state.Name, state as AbstractGameManagerState);
    }

    public void RemoveState(IState state) {
        // Leaves _currentState untouched, so removing the current state leaves it running and
        // receiving events.
        state.stateManager = null;
        stateDictionary.Remove(state.Name);
    }

    public virtual void HandleEvent(object sender, GenericEventArgs e) {
        // Events that arrive before the machine starts are dropped.
        if (_currentState == null) { return; }
        _currentState.HandleEvent(sender, e);
    }

    private void FixedUpdate() {
        if (_currentState == null) { return; }
        _currentState.FixedUpdate();
    }

    void OnApplicationQuit() {
        if (_currentState != null) {
            _currentState.OnApplicationQuit();
        }
    }

	/// <summary>
	/// Runs from the component's context menu in the Inspector and deletes the saved user data
	/// file. File.Delete does nothing when the file is missing.
	/// </summary>
	[ContextMenu("Clear Data")]
	private void ClearData() {
		string filePath = Application.persistentDataPath + "/userGameData.gd";
		File.Delete(filePath);
	}
}
