using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Load title scene action.
/// </summary>
public class LoadTitleSceneAction : AbstractAction
{
	private GameManager _gameManager;

	private string currentLevelName;

	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		Scene scene = SceneManager.GetActiveScene();
		currentLevelName = scene.name;

		// Destroy the playroom that is active
		if (_gameManager.currentPlayroom)
		{
			_gameManager.currentPlayroom.Destroy();
		}
		SceneManager.LoadScene("level_title");
	}

	/// <summary>
	/// Raises the update event.
	/// </summary>
	protected override void OnUpdate()
	{
		Scene scene = SceneManager.GetActiveScene();
		string currentSceneName = scene.name;

		// LoadScene completes on a later frame, so this polls until the active scene name changes
		// before looking for the title canvas.
		if (currentSceneName != currentLevelName)
		{
			// Get the index of the next level
			int index = _gameManager.currentLevelIndex + 1;
			// The title shows the level after currentLevelIndex and wraps to the first. For
			// example, index 4 with 5 levels gives 5, which is reset to 0 and shown as "Level 1".
			if (index < 0 || index >= _gameManager.gameData.levelDatas.Count)
			{
				index = 0;
			}
			LevelData levelData = _gameManager.gameData.levelDatas[index];
			string titleText = "Level " + (index + 1) + "\n" + levelData.title;

			GameObject titleCanvas = GameObject.FindGameObjectWithTag("Canvas");
			TitleController titleController = titleCanvas.GetComponent<TitleController>();
			if (titleController != null)
			{
				titleController.SetText (titleText);
			}
			// Recenter the camera
			GvrCardboardHelpers.Recenter();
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

	public static LoadTitleSceneAction Create(GameManager gameManager)
	{
		return new LoadTitleSceneAction()
		{
			_gameManager = gameManager
		};
	}

	#endregion
	#endregion
}
