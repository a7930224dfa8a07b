/// <summary>
/// One level in GameData: its title, scene name, last score and best score.
/// </summary>
[System.Serializable]
public class LevelData
{
	public string title;
	public string sceneName;
	public int lastScore;
	public int hiscore;
}
