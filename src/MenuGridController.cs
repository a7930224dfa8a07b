using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu's tiles: -1 is the tutorial, 0 and up the levels. While enabled, the left and
/// right arrows move the tile and Return chooses it, raising SelectHandler unless the level is
/// locked (not the full version and past the free levels). The tutorial is never locked.
/// </summary>
public class MenuGridController : MonoBehaviour
{
	public class SelectArgs : EventArgs
	{
		public int index;
	}

	public static MenuGridController Instance;
	public static event EventHandler SelectHandler;

	public bool isFullVersion;
	public List<LevelData> levelDatas = new List<LevelData>();
	public int freeLevelCount = 2;
	public Text titleText;

	private int index = -1;
	private AudioSource music;

	private void Awake()
	{
		Instance = this;
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			SetIndex(index - 1);
		}
		else if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			SetIndex(index + 1);
		}
		else if(Input.GetKeyDown(KeyCode.Return))
		{
			Choose();
		}
	}

	private void OnDestroy()
	{
		AudioManager.StopAudioSource(music);
		music = null;
	}

	/// <summary>
	/// Shows the tile, kept within -1 (the tutorial) and the last level.
	/// </summary>
	public void SetIndex(int value)
	{
		index = Mathf.Clamp(value, -1, levelDatas.Count - 1);
		if(titleText == null)
		{
			return;
		}
		if(index < 0)
		{
			titleText.text = "Tutorial";
			return;
		}
		LevelData levelData = levelDatas[index];
		string status = IsLocked(index) ? "Locked" : "Best: " + levelData.hiscore;
		titleText.text = "Level " + (index + 1) + "\n" + levelData.title + "\n" + status;
	}

	public void StartMusic()
	{
		AudioManager.StopAudioSource(music);
		music = AudioManager.PlayClipAtPosition("Theme_003", transform.position);
	}

	private bool IsLocked(int levelIndex)
	{
		return levelIndex >= 0 && !isFullVersion && levelIndex >= freeLevelCount;
	}

	private void Choose()
	{
		if(IsLocked(index))
		{
			Debug.Log("Level " + (index + 1) + " is locked");
			return;
		}
		EventHandler handler = SelectHandler;
		if(handler != null)
		{
			handler(this, new SelectArgs {index = index});
		}
	}
}
