using System.Collections.Generic;

/// <summary>
/// The saved progress. isFullVersion is the purchase flag; nothing in the game sets it.
/// </summary>
[System.Serializable]
public class GameData
{
	public int version;
	public bool isNewUser;
	public bool isFullVersion;
	public List<LevelData> levelDatas = new List<LevelData>();
}
