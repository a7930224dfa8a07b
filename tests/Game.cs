using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the start runs it: booted into a fresh data folder, driven by typed commands, read
/// from what it prints. Disposing stops the running state (its actions leave the static events)
/// and resets the world.
/// </summary>
public sealed class Game : IDisposable
{
	public readonly string data = Path.Combine(Path.GetTempPath(), "snowball-" + Guid.NewGuid().ToString("N"));

	private readonly PlayerControllerType controller;
	private int mark;

	/// <summary>
	/// A new user; returning, one whose save says so (written by the game itself); or the given save.
	/// </summary>
	public Game(PlayerControllerType controller = PlayerControllerType.Keyboard, bool returning = false, GameData save = null)
	{
		this.controller = controller;
		Directory.CreateDirectory(data);
		if (save != null) {
			using (FileStream file = File.Create(data + "/userGameData.gd")) {
				new BinaryFormatter().Serialize(file, save);
			}
		}
		Scenes.Boot(controller, data);
		if (returning) {
			GameManager.Instance.gameData.isNewUser = false;
			SaveLevelDataAction.Create(GameManager.Instance).Start();
			Reboot();
		}
	}

	public static GameManager Manager
	{
		get { return GameManager.Instance; }
	}

	public string State
	{
		get { return GameManager.Instance.currentState.Name; }
	}

	public AbstractPlayerContainer Player
	{
		get { return GameManager.Instance.localPlayerContainer; }
	}

	/// <summary>
	/// What was printed since the last Run or the line WaitFor found.
	/// </summary>
	public List<string> Lines
	{
		get { return Host.output.GetRange(mark, Host.output.Count - mark); }
	}

	/// <summary>
	/// The saved progress in the data folder.
	/// </summary>
	public GameData Saved
	{
		get {
			using (FileStream file = File.OpenRead(data + "/userGameData.gd")) {
				return (GameData)new BinaryFormatter().Deserialize(file);
			}
		}
	}

	/// <summary>
	/// Runs commands as typed, separated by ';'.
	/// </summary>
	public void Run(string script)
	{
		mark = Host.output.Count;
		foreach (string command in script.Split(';')) {
			Program.Run(command);
		}
	}

	/// <summary>
	/// Runs frames until the line is printed (since the mark) and returns the game time then;
	/// fails after the time-out in game seconds.
	/// </summary>
	public float WaitFor(string line, float seconds = 30f)
	{
		for (int frame = 0; ; frame++) {
			int index = Host.output.IndexOf(line, mark);
			if (index >= 0) {
				mark = index + 1;
				return Host.time;
			}
			Assert.True(frame < seconds * 60f, "not printed in " + seconds + " s: " + line);
			Host.Frame();
		}
	}

	/// <summary>
	/// From the main menu into a level: the menu keys, then until the player is awake in it.
	/// </summary>
	public void Level(string keys)
	{
		WaitFor("[sound] Theme_003 (loop)");
		Run(keys);
		WaitFor("[sound] Theme_001 (loop)");
	}

	/// <summary>
	/// A character of the current playroom by its game name.
	/// </summary>
	public AbstractPlayerContainer Character(string name)
	{
		foreach (AbstractPlayroomItem item in GameManager.Instance.currentPlayroom.children) {
			AbstractPlayerContainer character = item as AbstractPlayerContainer;
			if (character != null && character.gameName == name) {
				return character;
			}
		}
		return null;
	}

	public void Reboot()
	{
		Stop();
		Scenes.Boot(controller, data);
		mark = 0;
	}

	public void Dispose()
	{
		Stop();
		Host.Reset();
		Directory.Delete(data, true);
	}

	private static void Stop()
	{
		if (GameManager.Instance != null && GameManager.Instance.currentState != null) {
			GameManager.Instance.currentState.Stop();
		}
	}
}
