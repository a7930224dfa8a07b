/*
 * Checks the state and action framework by what the game prints. Each test builds actions, either
 * queued in a State that Begin attaches to the local player or started on their own. It then
 * advances simulated time with Run scripts and reads the '[sound]' lines, states and completion
 * flags that follow. The order and timing of those lines is the evidence, so each assertion is
 * tied to the seconds the script has waited.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The state and action framework, playroom items and the other actions. The framework's states
/// run on the local player's container, an IStateManager of the game with no states of its own,
/// and show their progress with the player's sounds.
/// </summary>
public class ActionTests
{
	[Fact]
	public void SettingTheCurrentStateFromItsActionStartsItAgainFromTheFirst()
	{
		using (Game game = new Game(returning: true)) {
			game.WaitFor("[sound] Theme_003 (loop)");
			State state = new State("Loop");
			state.AddTransition("Again", "Loop");
			state.actionPlayer.AddAction(Sound(game, "Hit_01"));
			state.actionPlayer.AddAction(PauseAction.Create(1f));
			state.actionPlayer.AddAction(CallEventAction.Create(state, "Again"));
			state.actionPlayer.AddAction(Sound(game, "Block_01"));
			Begin(game, state);
			game.Run("wait 1.5");
			// At 1.5 seconds exactly one Hit_01 line and no Block_01 are expected, so the
			// CallEventAction at one second keeps the fourth action in the list from running.
			Assert.Equal(new[] { "[sound] Hit_01" }, game.Lines.FindAll(line => line.StartsWith("[sound]")));
		}
	}

	[Fact]
	public void SecondLayerRunsBesideTheFirst()
	{
		using (Game game = new Game(returning: true)) {
			game.WaitFor("[sound] Theme_003 (loop)");
			State state = new State("Layers");
			state.actionPlayer.AddAction(PauseAction.Create(2f));
			state.actionPlayer.AddAction(Sound(game, "Hit_01"));
			int layer = state.actionPlayer.CreateLayer();
			// Slots 0 and 1 put the one-second pause ahead of Block_01 in the new layer.
			state.actionPlayer.AddAction(PauseAction.Create(1f), 0, layer);
			state.actionPlayer.AddAction(Sound(game, "Block_01"), 1, layer);
			Begin(game, state);
			// Traced: the new layer plays Block_01 at 1 s while the first layer is still in its 2
			// s pause, so at 1.5 s only Block_01 is printed. Hit_01 follows once the second wait
			// brings the total to 2.1 s.
			game.Run("wait 1.5");
			Assert.Equal(new[] { "[sound] Block_01" }, game.Lines.FindAll(line => line.StartsWith("[sound]")));
			game.Run("wait 0.6");
			Assert.Contains("[sound] Hit_01", game.Lines);
		}
	}

	[Fact]
	public void PauseActionStandsStillWhileTimeScaleIsZero()
	{
		using (Game game = new Game(returning: true)) {
			game.WaitFor("[sound] Theme_003 (loop)");
			State state = new State("Paused");
			state.actionPlayer.AddAction(PauseAction.Create(1f));
			state.actionPlayer.AddAction(Sound(game, "Hit_01"));
			Begin(game, state);
			// Set after Begin, so the pause has already started when time stops.
			Time.timeScale = 0f;
			game.Run("wait 3");
			Assert.DoesNotContain("[sound] Hit_01", game.Lines);
			Time.timeScale = 1f;
			// 1.05 seconds just covers the full one-second pause, so none of the three seconds
			// spent at scale zero may have counted toward it.
			game.Run("wait 1.05");
			Assert.Contains("[sound] Hit_01", game.Lines);
		}
	}

	/// <summary>
	/// Level 2's playroom holds two opponents; the second waits until it is seen before it attacks.
	/// </summary>
	[Fact]
	public void PlayroomItemsAreGatheredHiddenShownAndDeleted()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key RightArrow; key Return");
			Assert.Equal(new[] { "Chilly", "Blizzard" }, Game.Manager.currentPlayroom.children.ConvertAll(item => item.name));
			AbstractPlayerContainer blizzard = game.Character("Blizzard");
			NPCPlayerController controller = (NPCPlayerController)blizzard.playerController;
			// Hides the second opponent and puts its deck back at the first card, so the seven
			// seconds below must show it waiting rather than throwing.
			PlayroomItemHideAction.Create(blizzard).Start();
			controller.actionDeckIndex = 0;
			game.Run("wait 3");
			game.Run("wait 4");
			Assert.Equal("WaitingVisible", controller.currentState.Name);
			Assert.DoesNotContain("[sound] Throw_01", game.Lines);
			PlayroomItemShowAction.Create(blizzard).Start();
			game.Run("wait 3");
			Assert.Contains("[sound] Throw_01", game.Lines);
			AbstractPlayerContainer chilly = game.Character("Chilly");
			PlayroomItemDeleteAction.Create(chilly).Start();
			game.Run("wait 0.1");
			// Compared with == because a destroyed object equals null only through the engine's
			// overloaded operator, while the reference itself stays set.
			Assert.True(chilly == null);
		}
	}

	[Fact]
	public void MonitorStartActionStopsOnASignpostHitOnly()
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			MonitorStartAction action = MonitorStartAction.Create(Game.Manager);
			action.Start();
			try {
				game.Run("key Space; wait 0.5");
				Assert.False(action.isComplete);
				// Holding RightArrow for 0.6 seconds turns the aim about 30 degrees, as
				// CharacterTests checks, and this throw is the one expected to hit the signpost
				// and complete the action.
				game.Run("key RightArrow 0.6; key Space; wait 0.5");
				Assert.True(action.isComplete);
			} finally {
				// Done in finally so the action is removed even when an assertion fails.
				action.Destroy();
			}
		}
	}

	[Fact]
	public void OculusWarningClearActionStopsOnItsFirstUpdate()
	{
		using (Game game = new Game()) {
			OculusWarningClearAction action = OculusWarningClearAction.Create();
			action.Start();
			Assert.False(action.isComplete);
			// A zero-length wait still lets the action update once, and that update alone must
			// complete it.
			game.Run("wait 0");
			Assert.True(action.isComplete);
		}
	}

	/// <summary>
	/// Each such action prints a '[sound]' line when it runs, which is how these tests time their
	/// steps.
	/// </summary>
	private static IAction Sound(Game game, string clip)
	{
		return PlayerAnimatorPlaySoundAction.Create(game.Player.playerAnimator, clip);
	}

	/// <summary>
	/// Adds the state under its Name and then makes it current by that name on the local player.
	/// </summary>
	private static void Begin(Game game, State state)
	{
		game.Player.AddState(state);
		game.Player.SetState(state.Name);
	}
}
