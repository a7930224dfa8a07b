/// <summary>
/// The parts of the last level's score, each a share of one star in three.
/// </summary>
public class LevelScoreData
{
	public int level;
	public float offenseScore;
	public float defenseScore;
	public float timeScore;
}
