/*
 * Drives the whole game through the Game harness. Each test boots a fresh data folder as a new
 * user, a returning user or with a given save, then feeds it keys, waits and button presses as
 * typed commands. It checks the printed "[scene]", "[state]", "[sound]" and "[text]" lines, the
 * manager's state and the save file on disk. WaitFor steps frames until a line appears after the
 * mark and returns the game time, so timing checks subtract two of its results. Tests run one at a
 * time because they share the static Host output and GameManager.Instance.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.XR;
using Xunit;

/// <summary>
/// The GameManager flow: start, tutorial, menu, levels, results, game over, back and pause, fades
/// and saved data.
/// </summary>
public class FlowTests
{
	[Theory]
	[InlineData(false, "[scene] tutorial", "TurorialState")]
	[InlineData(true, "[scene] main_menu", "MainMenuState")]
	public void NewUserGoesToTheTutorialAndReturningOneToTheMenu(bool returning, string scene, string state)
	{
		// The flag picks the boot: a new user lands in the tutorial scene, while one whose save
		// has isNewUser false lands in the main menu.
		using (Game game = new Game(returning: returning)) {
			game.WaitFor(scene, 3f);
			Assert.Equal(state, game.State);
		}
	}

	[Fact]
	public void TwoHitsOnTheOpponentEndTheTutorialAndSaveTheUser()
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			// One throw, then two seconds: Frosty's single enemy must be the very same container
			// as the local player.
			game.Run("key Space; wait 2");
			Assert.Same(game.Player, Assert.Single(game.Character("Frosty").enemies));
			// The second hit ends the tutorial, and Saved reads the file from disk, so the cleared
			// new-user flag must have been written, not just set in memory.
			game.Run("key Space");
			game.WaitFor("[state] LoadLevelState", 5f);
			Assert.False(game.Saved.isNewUser);
		}
	}

	[Theory]
	[InlineData("key RightArrow 0.6; key Space; wait 0.5; key Space")]
	[InlineData("key Space; wait 20")]
	public void TwoSignpostHitsOrBeingHitAlsoEndTheTutorial(string script)
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			// The first script moves right for 0.6 s and throws twice, 0.5 s apart; the second
			// throws once and then only waits 20 s, so the tutorial must end without more input.
			game.Run(script);
			game.WaitFor("[state] LoadLevelState", 5f);
			Assert.False(game.Saved.isNewUser);
		}
	}

	[Fact]
	public void ArrowsMoveTheMenuTileAndReturnOnTheTutorialStartsIt()
	{
		using (Game game = new Game(returning: true)) {
			game.WaitFor("[sound] Theme_003 (loop)");
			// One right then three lefts prints Level 2, Level 1, Tutorial, then Tutorial again,
			// so the leftmost tile does not wrap; Return on it starts the tutorial within 1 s.
			game.Run("key RightArrow; key LeftArrow; key LeftArrow; key LeftArrow; key Return");
			Assert.Equal(new[] { "[text] Level 2 | Frozen Lake | Best: 0", "[text] Level 1 | Snowy Field | Best: 0", "[text] Tutorial", "[text] Tutorial" },
				game.Lines.FindAll(line => line.StartsWith("[text]")));
			game.WaitFor("[state] TurorialState", 1f);
		}
	}

	[Theory]
	[InlineData(false, "[text] Level 4 | Ice Castle | Locked", "MainMenuState")]
	[InlineData(true, "[text] Level 4 | Ice Castle | Best: 0", "LoadLevelState")]
	public void TheFourthLevelStartsOnlyInTheFullVersion(bool fullVersion, string tile, string state)
	{
		using (Game game = new Game(returning: true)) {
			if (fullVersion) {
				// Set in memory after boot but before the menu theme, so it is in place by the
				// time the tiles are built.
				Game.Manager.gameData.isFullVersion = true;
			}
			game.WaitFor("[sound] Theme_003 (loop)");
			// Three rights reach the fourth tile. Without the full version it prints Locked and
			// Return leaves the menu state as it was; with it, the tile shows Best: 0 and loading
			// begins.
			game.Run("key RightArrow; key RightArrow; key RightArrow; key Return; wait 1");
			Assert.Contains(tile, game.Lines);
			Assert.Equal(state, game.State);
		}
	}

	[Fact]
	public void LevelLoadShowsTheTitleThenTheLevelWithHealthReset()
	{
		using (Game game = new Game(returning: true)) {
			game.WaitFor("[sound] Theme_003 (loop)");
			// Lowered in the menu so the check below proves that loading a level puts health back
			// to 3.
			game.Player.health = 1f;
			game.Run("key Return");
			game.WaitFor("[text] Level 1 | Snowy Field", 5f);
			game.WaitFor("[scene] level_1", 10f);
			game.WaitFor("[state] PlayLevelState", 1f);
			Assert.Equal(3f, game.Player.health);
		}
	}

	[Fact]
	public void BeatingTheLevelShowsTheStarsAndReturnSavesThem()
	{
		using (Game game = new Game(returning: true)) {
			// Level waits for the menu theme, presses the keys, then waits for the level theme
			// Theme_001.
			game.Level("key Return");
			game.Run("key Space; wait 2; key Space");
			game.WaitFor("[state] ShowResultsState");
			Assert.Equal("Dying", game.Character("Frosty").playerAnimator.currentState.Name);
			// The scores are already in memory at ShowResultsState; the file is read only after
			// Return has reached the menu.
			Assert.Equal(3, Game.Manager.gameData.levelDatas[0].lastScore);
			Assert.Equal(3, Game.Manager.gameData.levelDatas[0].hiscore);
			game.WaitFor("[text] Level 1 | Snowy Field | Stars: 3 | Offense: 100% | Defense: 100% | Time: 100% | Best: 3", 5f);
			game.Run("wait 1; key Return");
			game.WaitFor("[state] MainMenuState", 3f);
			Assert.Equal(3, game.Saved.levelDatas[0].hiscore);
		}
	}

	[Fact]
	public void HitsTakeTheMeterDownToGameOverAndReturnGoesToTheSleepingMenu()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key Return");
			HealthMeterController meter = Object.FindObjectOfType<HealthMeterController>();
			// Two Hurt sounds and then Death: after each one, the meter element indexed by the
			// current health must be active.
			foreach (string sound in new[] { "[sound] Hurt_01", "[sound] Hurt_01", "[sound] Death_01" }) {
				game.WaitFor(sound);
				Assert.True(meter.gameObjects[(int)game.Player.health].activeSelf);
			}
			game.WaitFor("[state] GameOverState", 1f);
			game.WaitFor("[text] Game over", 5f);
			game.Run("wait 1; key Return");
			game.WaitFor("[state] MainMenuState", 3f);
			// Space in the menu after game over must produce no Throw_01.
			game.Run("key Space; wait 1");
			Assert.DoesNotContain("[sound] Throw_01", game.Lines);
			// Health is reset in the menu, and the meter follows it back up.
			Assert.True(meter.gameObjects[3].activeSelf);
		}
	}

	[Fact]
	public void ExitMenuHidesTheStartMenuAndSwitchesToVr()
	{
		using (Game game = new Game()) {
			CardboardPlatformMenu menu = Object.FindObjectOfType<CardboardPlatformMenu>();
			Assert.True(menu.startMenu.activeSelf);
			// A new user boots with the start menu open; its ExitMenu button hides it and turns XR
			// on.
			game.Run("button CardboardPlatformMenu.ExitMenu; wait 0.1");
			Assert.False(menu.startMenu.activeSelf);
			Assert.True(XRSettings.enabled);
		}
	}

	[Theory]
	[InlineData("key Escape")]
	[InlineData("button CardboardPlatformMenu.ExitMenu; wait 0.1; key Escape")]
	public void EscapeQuitsFromTheStartMenuOrTheMainMenu(string script)
	{
		using (Game game = new Game(returning: true)) {
			game.WaitFor("[sound] Theme_003 (loop)");
			game.Run(script);
			// Quitting is read from Host.quitRequested, both with the start menu open and after it
			// is closed.
			Assert.True(Host.quitRequested);
		}
	}

	/// <summary>
	/// Escape in a level opens the pause menu in 2D; Escape again closes it, unpaused, back in VR.
	/// </summary>
	[Fact]
	public void EscapeInALevelStopsGameTimeUntilEscapeAgain()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key Return");
			AbstractPlayerController frosty = game.Character("Frosty").playerController;
			CardboardPlatformMenu menu = Object.FindObjectOfType<CardboardPlatformMenu>();
			// The start menu, still open, would take Escape to quit.
			game.Run("button CardboardPlatformMenu.ExitMenu; wait 0.1; key Escape");
			// Game time stops, and both the pause manager's menu and the platform pause menu show.
			Assert.Equal(0f, Time.timeScale);
			Assert.True(PauseManager.Instance.pauseMenu.activeSelf);
			Assert.True(menu.pauseMenu.activeSelf);
			// Frosty's state object is kept so the check after five seconds shows that no
			// transition happened while paused.
			IState paused = frosty.currentState;
			game.Run("wait 5");
			Assert.Same(paused, frosty.currentState);
			Assert.False(XRSettings.enabled);
			Assert.DoesNotContain("[sound] Throw_01", game.Lines);
			// A second Escape plus 3 s hides both menus, turns XR back on and lets Frosty throw
			// again.
			game.Run("key Escape; wait 3");
			Assert.False(PauseManager.Instance.pauseMenu.activeSelf);
			Assert.False(menu.pauseMenu.activeSelf);
			Assert.True(XRSettings.enabled);
			Assert.Contains("[sound] Throw_01", game.Lines);
		}
	}

	[Fact]
	public void RestartLevelLoadsTheSameLevelAgain()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key RightArrow; key Return");
			// Level 2 was chosen, so seeing level_2 again shows that restart reloads the current
			// level, not the first one.
			game.Run("button CardboardPlatformMenu.NavRestartLevel");
			game.WaitFor("[state] LoadLevelState", 0.1f);
			game.WaitFor("[text] Level 2 | Frozen Lake", 5f);
			game.WaitFor("[scene] level_2", 10f);
		}
	}

	[Fact]
	public void RestartInTheTutorialPlaysItAgain()
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			// In the tutorial, restart reloads the tutorial scene and stays in TurorialState
			// rather than starting a level.
			game.Run("button CardboardPlatformMenu.NavRestartLevel");
			game.WaitFor("[scene] tutorial", 5f);
			game.WaitFor("[sound] Theme_002 (loop)", 3f);
			Assert.Equal("TurorialState", game.State);
		}
	}

	/// <summary>
	/// CancelLevelState fades out (1 s), pauses 1 s and raises its event: the menu follows in game
	/// time, on the tile of the level left.
	/// </summary>
	[Fact]
	public void MainMenuButtonCancelsTheLevelAfterTheFadeAndPause()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key RightArrow; key Return");
			game.Run("button CardboardPlatformMenu.NavMainMenu");
			float cancelled = game.WaitFor("[state] CancelLevelState", 0.1f);
			float menu = game.WaitFor("[state] MainMenuState", 5f);
			// The 1 s fade plus the 1 s pause gives about 2 game seconds between the two state
			// lines; the range allows for frame steps.
			Assert.InRange(menu - cancelled, 1.95f, 2.1f);
			// The menu reopens on Level 2's tile, the level that was left.
			game.WaitFor("[text] Level 2 | Frozen Lake | Best: 0", 1f);
		}
	}

	[Fact]
	public void CameraFadeActionEndsWhenTheFadeHasFinished()
	{
		using (Game game = new Game()) {
			float loaded = game.WaitFor("[scene] tutorial", 3f);
			float monitored = game.WaitFor("[sound] Theme_002 (loop)", 3f);
			// The tutorial theme starts about 1 s after the scene line, with the fade level
			// already 0, so it waits for the fade to finish.
			Assert.InRange(monitored - loaded, 0.98f, 1.1f);
			Assert.Equal(0f, Game.Manager.cameraFadeController.fadeLevel);
		}
	}

	[Fact]
	public void SaveOfAnotherVersionKeepsItsScoresAndClearDataDeletesIt()
	{
		// A version-1 save with a best of 3: the menu must show its score while the in-memory
		// version becomes 2.
		GameData old = new GameData { version = 1 };
		old.levelDatas.Add(new LevelData { title = "Snowy Field", sceneName = "level_1", lastScore = 2, hiscore = 3 });
		using (Game game = new Game(save: old)) {
			game.WaitFor("[text] Level 1 | Snowy Field | Best: 3", 3f);
			Assert.Equal(2, Game.Manager.gameData.version);
			// ClearData is non-public, so it is reached through reflection.
			MethodInfo clearData = typeof(GameManager).GetMethod("ClearData", BindingFlags.Instance | BindingFlags.NonPublic);
			clearData.Invoke(Game.Manager, null);
			Assert.False(File.Exists(game.data + "/userGameData.gd"));
			// A second call with the file already gone must not throw; Invoke would wrap any
			// exception and fail the test.
			clearData.Invoke(Game.Manager, null);
		}
	}
}
