/*
 * Plays scripted input through the Game harness and checks opponents' decks and turning, the local
 * player's aim and throws, the sled, snowball pooling and hits, and the crosshair's placement.
 * Most tests pick a level with Level or wait for the theme's loop line. They then drive keys,
 * mouse or head look with Run scripts. Results are read from printed lines, character health,
 * animator states and transforms, and from ProjectileManager events that each test subscribes to
 * and removes again in a finally block.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Opponents, the local player, the sled, snowballs and the HUD .
/// </summary>
public class CharacterTests
{
	/// <summary>
	/// The tutorial's opponent has no enemy yet, so an attack is cancelled into a wait.
	/// </summary>
	[Theory]
	[InlineData(new[] { NPCActionType.Taunt, NPCActionType.Pause }, 2, "Taunting", 1)]
	[InlineData(new[] { NPCActionType.Random, NPCActionType.Duck, NPCActionType.Jump, NPCActionType.Random, NPCActionType.Pause }, 0, "Ducking Jumping", 4)]
	[InlineData(new[] { NPCActionType.Random, NPCActionType.Random, NPCActionType.Taunt }, 0, "Sleeping", 2)]
	[InlineData(new[] { NPCActionType.Attack }, 0, "Waiting", 1)]
	[InlineData(null, 0, "Moving", 0)]
	public void OpponentDeckChoosesTheNextRequest(NPCActionType[] deck, int index, string states, int nextIndex)
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			NPCPlayerController frosty = (NPCPlayerController)game.Character("Frosty").playerController;
			// A null row stays null rather than becoming an empty list; that case expects Moving
			// and leaves the index at 0.
			frosty.actionDeck = deck == null ? null : new List<NPCActionType>(deck);
			frosty.actionDeckIndex = index;
			frosty.SetState("Default");
			// states holds every accepted state name separated by spaces, so a Random card passes
			// with any of its listed outcomes. For example, the Taunt, Pause deck at index 2
			// starts over at Taunt and ends on index 1.
			Assert.Contains(frosty.currentState.Name, states.Split(' '));
			Assert.Equal(nextIndex, frosty.actionDeckIndex);
		}
	}

	[Fact]
	public void AttackThrowsASnowballAtTheEnemy()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key Return");
			List<GameObject> senders = new List<GameObject>();
			// A method group for List.Add, so every sender the event reports is collected.
			ProjectileManager.ProjectileSent sent = senders.Add;
			ProjectileManager.OnProjectileSent += sent;
			try {
				game.WaitFor("[sound] Throw_01", 5f);
			} finally {
				ProjectileManager.OnProjectileSent -= sent;
			}
			// Assert.Single requires this to be the only projectile sent by the time the Throw_01
			// line appears, and it must come from Frosty.
			Assert.Same(game.Character("Frosty").gameObject, Assert.Single(senders));
		}
	}

	[Theory]
	[InlineData(NPCActionType.Duck, "Ducking", "[sound] Block_01", 2f, "Ducking")]
	[InlineData(NPCActionType.Taunt, "Taunting", "[sound] Recover_01", 1f, "Default")]
	public void DuckingBlocksAHitAndTauntingTakesIt(NPCActionType request, string animatorState, string sound, float health, string after)
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key Return");
			AbstractPlayerContainer frosty = game.Character("Frosty");
			NPCPlayerController controller = (NPCPlayerController)frosty.playerController;
			controller.actionDeck = new List<NPCActionType> { request };
			controller.SetState("Default");
			Assert.Equal(animatorState, frosty.playerAnimator.currentState.Name);
			game.Run("key Space; wait 0.5");
			Assert.Contains(sound, game.Lines);
			// The expected health is one point apart between the blocked hit and the taken hit.
			Assert.Equal(health, frosty.health);
			Assert.Equal(after, frosty.playerAnimator.currentState.Name);
		}
	}

	[Fact]
	public void MoveRequestWalksTheOpponentOntoItsStation()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key RightArrow; key Return");
			AbstractPlayerContainer chilly = game.Character("Chilly");
			game.Run("wait 3.5");
			// Assert.Equal goes through Vector3.Equals, which is approximate, so the opponent only
			// has to stand within about 1e-5 of the station.
			Assert.Equal(((NPCPlayerController)chilly.playerController).stations[0].position, chilly.transform.position);
		}
	}

	/// <summary>
	/// Behind the player and facing 60 degrees, the opponent turns to its enemy at about 354 the
	/// short way, 66 degrees: down through 0, done in under a second.
	/// </summary>
	[Fact]
	public void OpponentTurnsToItsEnemyTheShortWayAcrossZero()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key Return");
			AbstractPlayerContainer frosty = game.Character("Frosty");
			((NPCPlayerController)frosty.playerController).actionDeck = new List<NPCActionType> { NPCActionType.Pause };
			frosty.playerController.SetState("Default");
			// The opponent gets its own Animator so the rotateSpeed value it sets while turning
			// can be read below.
			Animator animator = frosty.playerAnimator.animator = frosty.gameObject.AddComponent<Animator>();
			game.Run("wait 1");
			frosty.transform.position = new Vector3(-0.5f, 0f, 5f);
			frosty.transform.rotation = Quaternion.Euler(0f, 60f, 0f);
			game.Run("wait 0.3");
			// A negative value 0.3 seconds in means the turn runs toward smaller angles, from 60
			// down through 0, not 294 degrees the other way.
			Assert.True(animator.GetFloat("rotateSpeed") < 0f);
			game.Run("wait 0.5");
			// eulerAngles is read in [0, 360), so a heading just below 0 shows as about 354.
			Assert.InRange(frosty.transform.eulerAngles.y, 353f, 355f);
		}
	}

	/// <summary>
	/// Asleep until the tutorial wakes the player, then each controller turns the aim about 30
	/// degrees to the right and throws.
	/// </summary>
	[Theory]
	[InlineData(PlayerControllerType.Keyboard, "key RightArrow 0.6; key Space; wait 0.5")]
	[InlineData(PlayerControllerType.Mouse, "mouse 30 0; click; wait 0.5")]
	[InlineData(PlayerControllerType.Oculus, "look 30 0; click; wait 0.5")]
	public void EachControllerTurnsTheAimAndThrowsOnceAwake(PlayerControllerType controller, string script)
	{
		using (Game game = new Game(controller)) {
			Transform aim = game.Player.projectileAimTransform;
			game.Run(script);
			Assert.DoesNotContain("[sound] Throw_01", game.Lines);
			// Exactly 0 here: input sent before the player wakes must not turn the aim at all.
			Assert.Equal(0f, aim.eulerAngles.y);
			game.WaitFor("[sound] Theme_002 (loop)");
			game.Run(script);
			Assert.Contains("[sound] Throw_01", game.Lines);
			// The same script after waking gives about 30 degrees, with 2 degrees allowed either
			// way for timing.
			Assert.InRange(aim.eulerAngles.y, 28f, 32f);
		}
	}

	[Fact]
	public void SledDiesWhenItsRiderDies()
	{
		using (Game game = new Game(returning: true)) {
			game.Level("key RightArrow; key RightArrow; key Return");
			AbstractPlayerContainer sled = game.Character("Sled");
			Assert.True(sled.transform.position.z > -25f);
			game.Run("key Space; wait 1; key Space");
			// The sled's death line must appear within two seconds of the second throw, and the
			// rider's health must be 0.
			game.WaitFor("[Sled] Dying, health 0", 2f);
			Assert.Equal(0f, game.Character("Rider").health);
		}
	}

	[Theory]
	[InlineData("key Space; wait 0.5", "Player > Frosty")]
	[InlineData("key LeftArrow 0.5; key Space; wait 3.5", "")]
	public void SnowballInLineHitsAndOneAimedAwayMisses(string script, string hits)
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			List<string> seen = new List<string>();
			ProjectileManager.ProjectileHit hit = delegate(GameObject sender, GameObject collided) {
				seen.Add(sender.name + " > " + collided.name);
			};
			ProjectileManager.OnProjectileHit += hit;
			try {
				game.Run(script);
			} finally {
				ProjectileManager.OnProjectileHit -= hit;
			}
			Assert.Equal(hits, string.Join(", ", seen));
			// No snowball may remain active in its pool afterwards, so the one that hit and,
			// within 3.5 seconds, the one that missed have both gone back.
			Assert.Null(Active(ObjectPoolManager.Instance.SnowballProjectilePool.transform));
		}
	}

	[Fact]
	public void SnowballsAreReusedAndImpactEffectsRemoveThemselves()
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			Transform snowballs = ObjectPoolManager.Instance.SnowballProjectilePool.transform;
			game.Run("key Space");
			GameObject first = Active(snowballs);
			game.Run("wait 0.3");
			GameObject effect = Active(ObjectPoolManager.Instance.SnowballParticleSystemPool.transform);
			Assert.NotNull(effect);
			game.Run("key Space");
			// The second throw must reuse the same pooled object as the first.
			Assert.Same(first, Active(snowballs));
			game.Run("wait 0.5");
			// Compared with ==, which the engine makes true for a destroyed object even though the
			// reference stays set; the effect must be gone within 0.5 seconds.
			Assert.True(effect == null);
		}
	}

	[Theory]
	[InlineData(Crosshair3D.CrosshairMode.FixedDepth, 3f)]
	[InlineData(Crosshair3D.CrosshairMode.Dynamic, 7.46f)]
	public void CrosshairSitsAtFixedDepthOrOnWhatTheGazeHits(Crosshair3D.CrosshairMode mode, float distance)
	{
		using (Game game = new Game()) {
			game.WaitFor("[sound] Theme_002 (loop)");
			Crosshair3D crosshair = Object.FindObjectOfType<Crosshair3D>();
			crosshair.mode = mode;
			game.Run("look 30 0");
			Transform head = Camera.main.transform;
			Vector3 offset = crosshair.transform.position - head.position;
			// Both modes allow 0.02 either side of the expected distance, and the angle check
			// keeps the crosshair within 0.1 degree of the head's forward line.
			Assert.InRange(offset.magnitude, distance - 0.02f, distance + 0.02f);
			Assert.InRange(Vector3.Angle(head.forward, offset), 0f, 0.1f);
		}
	}

	/// <summary>
	/// Returns the first child whose own active flag is set, or null when there is none, so it
	/// stands for the pool's object in use.
	/// </summary>
	private static GameObject Active(Transform pool)
	{
		for (int i = 0; i < pool.childCount; i++) {
			if (pool.GetChild(i).gameObject.activeSelf) {
				return pool.GetChild(i).gameObject;
			}
		}
		return null;
	}
}
