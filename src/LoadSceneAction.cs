using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a named scene after destroying the current playroom, and stops once the active scene
/// changes.
/// </summary>
public class LoadSceneAction : AbstractAction
{
    // ========= CONSTRUCTORS =========

    public LoadSceneAction()
    {

    }

    // ========= PRIVATE / PROTECTED PROPERTIES =========

    private GameManager _gameManager;
    private string _sceneName;
    private Scene _currentScene;

    // ========= PROTECTED METHODS =========
    protected override void OnStart()
    {
        // get current scene
        // Recorded before LoadScene so OnFixedUpdate can tell when the switch has happened.
        _currentScene = SceneManager.GetActiveScene();

        // destroy current playroom
        if (_gameManager.currentPlayroom) {
            _gameManager.currentPlayroom.Destroy();
        }

        // load the requested scene
        SceneManager.LoadScene(_sceneName);
    }

    /// <summary>
    /// Unlike LoadNextLevelAction, this does not set currentPlayroom after the load.
    /// </summary>
    protected override void OnFixedUpdate()
    {
        // Compared as scenes, not names, so that loading the same scene again (the tutorial
        // restarted) also ends the wait.
        Scene currentScene = SceneManager.GetActiveScene();

        if (currentScene != _currentScene) {
            // reset cardboard position
            GvrCardboardHelpers.Recenter();

            Stop();
        }
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    // ========= PUBLIC / STATIC METHODS =========
    public static LoadSceneAction Create(GameManager gameManager, string sceneName)
    {
        LoadSceneAction instance = new LoadSceneAction();
        instance._gameManager = gameManager;
        instance._sceneName = sceneName;

        return instance;
    }
}
