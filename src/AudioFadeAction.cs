using UnityEngine;

/// <summary>
/// Audio fade action.
/// </summary>
public class AudioFadeAction : AbstractAction
{
	private GameManager _gameManager;

	private bool _isFadeIn;

	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		// _isFadeIn is set only in Create, so an instance always fades audio in the same
		// direction.
		if (_isFadeIn)
		{
			AudioManager.FadeIn();
		} else
		{
			AudioManager.FadeOut();
		}
	}

	/// <summary>
	/// Raises the fixed update event.
	/// </summary>
	protected override void OnFixedUpdate()
	{
		// Completion follows the camera fade, not the audio fade. If no camera fade is running,
		// the action stops on its first fixed update.
		if (_gameManager.cameraFadeController.isFading == false)
		{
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

	/// <summary>
	/// Create the action for the specified game manager.
	/// </summary>
	/// <param name="gameManager">Game manager.</param>
	/// <param name="isFadeIn">Whether to fade in.</param>
	public static AudioFadeAction Create(GameManager gameManager, bool isFadeIn)
	{
		return new AudioFadeAction()
		{
			_gameManager = gameManager,
			_isFadeIn = isFadeIn
		};
	}

	#endregion
	#endregion
}
