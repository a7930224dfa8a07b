using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Init menu action.
/// </summary>
public class InitMenuAction : AbstractAction
{
	private GameManager _gameManager;

	/// <summary>
	/// The active scene name at start, used to detect when the loaded scene has replaced it.
	/// </summary>
	private string currentLevelName;
	private bool isReady;

	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		Scene scene = SceneManager.GetActiveScene();
		currentLevelName = scene.name;

		// A negative index is clamped to 0 so SetIndex later receives a valid level index.
		if (_gameManager.currentLevelIndex < 0)
		{
			_gameManager.currentLevelIndex = 0;
		}
		// Set starting health
		if (_gameManager.localPlayerContainer)
		{
			_gameManager.localPlayerContainer.health = _gameManager.localPlayerContainer.defaultHealth;
		}
		// Check to see if the current playroom is not the default title menu room
		if (_gameManager.currentPlayroom && _gameManager.currentPlayroom.playroomName != _gameManager.mainMenuPlayroomName)
		{
			// Load the main menu scene if a scene name has been specified.
			if (_gameManager.mainMenuSceneName != string.Empty)
			{
				// isReady marks that a scene change is expected. LoadScene takes effect on a later
				// frame, so OnFixedUpdate waits for it.
				isReady = true;
				_gameManager.currentPlayroom.Destroy();
				SceneManager.LoadScene(_gameManager.mainMenuSceneName);
			}
		} 
		// There is no playroom at all, this is the first time playing.
		else if (_gameManager.currentPlayroom == null)
		{
			isReady = true;
			SceneManager.LoadScene(_gameManager.mainMenuSceneName);
		} 
		else
		{
			// The title menu playroom is already current, so no scene is loaded and the action
			// ends at once.
			Stop();
		}
	}

	/// <summary>
	/// Raises the fixed update event.
	/// </summary>
	protected override void OnFixedUpdate()
	{
		Scene scene = SceneManager.GetActiveScene();
		string currentSceneName = scene.name;

		// The playroom and menu grid can only be looked up once the active scene name differs from
		// the one recorded at start.
		if (isReady == true && currentSceneName != currentLevelName)
		{
			GameObject playroomObject = GameObject.FindWithTag("Playroom");
			Playroom playroom = playroomObject.GetComponent<Playroom>();

			_gameManager.currentPlayroom = playroom;

			MenuGridController.Instance.isFullVersion = _gameManager.gameData.isFullVersion;
			MenuGridController.Instance.levelDatas = _gameManager.gameData.levelDatas;
			MenuGridController.Instance.SetIndex(_gameManager.currentLevelIndex);
			Stop();
		}
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		_gameManager = null;
	}

	#endregion

	#region statics

	public static InitMenuAction Create(GameManager gameManager)
	{
		return new InitMenuAction()
		{
			_gameManager = gameManager
		};
	}

	#endregion
	#endregion
}
