using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Load level data action.
/// </summary>
public class LoadLevelDataAction : AbstractAction
{
	private GameManager _gameManager;

	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		GameData gameData = null;
		// Load
		if (File.Exists(Application.persistentDataPath + "/userGameData.gd"))
		{
			BinaryFormatter bf = new BinaryFormatter ();
			// The file is closed in finally, even when deserialization throws. Only
			// SerializationException is swallowed.
			FileStream file = File.Open (Application.persistentDataPath + "/userGameData.gd", FileMode.Open);
			try
			{
				gameData = (GameData)bf.Deserialize(file);
			}
			catch (SerializationException)
			{
				// A corrupt or unreadable file leaves gameData null, so the defaults load below.
			}
			finally
			{
				file.Close();
			}
		}
		// If there was no game data to load, load the default game data.
		if (gameData == null)
		{
			// The default instance itself is assigned, not a copy, so later edits through gameData
			// also change defaultGameData.
			gameData = _gameManager.defaultGameData;
		}
		// Loaded data is kept but stamped with the default version number.
		if (gameData.version != _gameManager.defaultGameData.version)
		{
			gameData.version = _gameManager.defaultGameData.version;
		}
		_gameManager.gameData = gameData;

		Stop();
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

	public static LoadLevelDataAction Create(GameManager gameManager)
	{
		return new LoadLevelDataAction()
		{
			_gameManager = gameManager
		};
	}

	#endregion
	#endregion
}
