using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves to the next entry in gameData.levelDatas, wrapping to the first, and stops once the new
/// scene is active.
/// </summary>
public class LoadNextLevelAction : AbstractAction
{
	// ========= CONSTRUCTORS =========

	public LoadNextLevelAction()
    {

    }

    // ========= PRIVATE / PROTECTED PROPERTIES =========

    private GameManager _gameManager;
    /// <summary>
    /// Scene active before the load; OnFixedUpdate treats any other active name as the load having
    /// finished.
    /// </summary>
    private string currentLevelName;
    

    // ========= PROTECTED METHODS =========
    protected override void OnStart()
    {
        // reset health
        _gameManager.localPlayerContainer.health = _gameManager.localPlayerContainer.defaultHealth;

        // get current scene
        Scene currentScene = SceneManager.GetActiveScene();
        currentLevelName = currentScene.name;

        // destroy current playroom
        if(_gameManager.currentPlayroom){
            _gameManager.currentPlayroom.Destroy(); 
        }

        // The menu stores one below the chosen level, so this step lands on it; from -1 it gives
        // 0.
        _gameManager.currentLevelIndex = _gameManager.currentLevelIndex + 1;

        // if the index is bigger than the amount of levelDatas, reset to 0.
        if(_gameManager.currentLevelIndex >= _gameManager.gameData.levelDatas.Count || _gameManager.currentLevelIndex < 0){ 
            // Past the end or negative wraps to the first level; with 5 levels, index 5 becomes 0.
            _gameManager.currentLevelIndex = 0; 
        }

        // set scene to next level
        LevelData levelData = _gameManager.gameData.levelDatas[_gameManager.currentLevelIndex];
        SceneManager.LoadScene(levelData.sceneName);
    }
    // monitor for completion of level loading
    protected override void OnFixedUpdate()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        string currentName = currentScene.name;

        // LoadScene finishes on a later frame, so the new playroom is looked up only once the
        // active scene name differs.
        if(currentName != this.currentLevelName){
            // get the new playroom
            GameObject newPlayroomObject = GameObject.FindWithTag("Playroom");
            // The loaded scene must hold an object tagged "Playroom" with a Playroom component, or
            // this throws.
            Playroom newPlayroom = newPlayroomObject.GetComponent<Playroom>();
            _gameManager.currentPlayroom = newPlayroom;

            // reset cardboard position
            GvrCardboardHelpers.Recenter();

            // set health
            if (_gameManager.localPlayerContainer) { 
                _gameManager.localPlayerContainer.health = _gameManager.localPlayerContainer.defaultHealth;
            }

            Stop();
        }
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    // ========= PUBLIC / STATIC METHODS =========
    public static LoadNextLevelAction Create(GameManager gameManager)
    {

        LoadNextLevelAction instance = new LoadNextLevelAction();
        instance._gameManager = gameManager;

        return instance;
    }
}
