using UnityEngine;

/// <summary>
/// Pauses game time and shows the pause menu; leads back to the main menu or restarts the level.
/// </summary>
public class PauseManager : MonoBehaviour
{
	public static PauseManager Instance;

	public GameObject pauseMenu;

	private void Awake()
	{
		Instance = this;
	}

	public void Pause()
	{
		Time.timeScale = 0;
		if(pauseMenu != null)
		{
			pauseMenu.SetActive(true);
		}
	}

	public void Unpause()
	{
		Time.timeScale = 1;
		if(pauseMenu != null)
		{
			pauseMenu.SetActive(false);
		}
	}

	public void NavMainMenu()
	{
		Unpause();
		GameManager.Instance.HandleEvent(this, new GenericEventArgs(GameManagerStateEventType.CancelLevel.ToString()));
	}

	/// <summary>
	/// In a level, one index back first, so that LoadNextLevelAction lands on the same level.
	/// </summary>
	public void NavRestartLevel()
	{
		Unpause();
		GameManager gameManager = GameManager.Instance;
		if(gameManager.currentState != null && gameManager.currentState.Name == GameManagerStateType.PlayLevelState.ToString())
		{
			gameManager.currentLevelIndex -= 1;
		}
		gameManager.StartGame();
	}
}
