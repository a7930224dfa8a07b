using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The results screen: the last level's stars, the parts of its score and the best score. Return
/// raises CompleteHandler once, when someone listens.
/// </summary>
public class MenuResult : MonoBehaviour
{
	public static event EventHandler CompleteHandler;

	public Text text;

	private bool isComplete;

	private void Start()
	{
		GameManager gameManager = GameManager.Instance;
		if(text == null || gameManager == null || gameManager.lastLevelScoreData == null)
		{
			return;
		}
		LevelScoreData scoreData = gameManager.lastLevelScoreData;
		LevelData levelData = gameManager.gameData.levelDatas[gameManager.currentLevelIndex];

		// Each part is at most 1/3 of a star, shown as a percent of that.
		text.text = "Level " + (scoreData.level + 1) + "\n" + levelData.title
			+ "\nStars: " + levelData.lastScore
			+ "\nOffense: " + Percent(scoreData.offenseScore)
			+ "\nDefense: " + Percent(scoreData.defenseScore)
			+ "\nTime: " + Percent(scoreData.timeScore)
			+ "\nBest: " + levelData.hiscore;
	}

	private void Update()
	{
		if(isComplete || !Input.GetKeyDown(KeyCode.Return))
		{
			return;
		}
		EventHandler handler = CompleteHandler;
		if(handler != null)
		{
			isComplete = true;
			handler(this, EventArgs.Empty);
		}
	}

	private static string Percent(float part)
	{
		return (part * 300f).ToString("0") + "%";
	}
}
