using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Save level data action.
/// </summary>
public class SaveLevelDataAction : AbstractAction
{
	private GameManager _gameManager;

	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		// Save - Only Save if the game Data is valid
		if (_gameManager.gameData != null)
		{
			BinaryFormatter bf = new BinaryFormatter ();
			// File.Create overwrites any earlier save at the same path LoadLevelDataAction reads.
			FileStream file = File.Create (Application.persistentDataPath + "/userGameData.gd");
			bf.Serialize(file, _gameManager.gameData);
			file.Close();
		}
			
		// Stop runs whether or not anything was written, so a null gameData only skips the save.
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

	public static SaveLevelDataAction Create(GameManager gameManager)
	{
		return new SaveLevelDataAction()
		{
			_gameManager = gameManager
		};
	}

	#endregion
	#endregion
}
