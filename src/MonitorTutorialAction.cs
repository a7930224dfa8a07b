/*
 * Runs a tutorial round by listening for projectile hits until one of three end conditions occurs.
 * OnStart subscribes to the hit event, collects the current playroom's characters and starts the
 * music. OnStop undoes all three. The hit handler ends the tutorial in three cases: the local
 * player lands a second hit on an NPC that is not dodging or reeling, an NPC hits the local
 * player, or two signposts are hit. Every ending goes through StopTutorial, so the new-user flag
 * is cleared first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Monitor tutorial action.
/// </summary>
public class MonitorTutorialAction : AbstractAction
{
	private GameManager _gameManager;
	private AudioSource _music = null;
	/// <summary>
	/// Holds the NPCs the local player has already hit once; only a later hit on one of these can
	/// end the tutorial.
	/// </summary>
	private List<PlayerContainer> hitNpcs;
	private List<PlayerContainer> npcs;
	/// <summary>
	/// Counts signpost hits; reaching two ends the tutorial.
	/// </summary>
	private int menuHitCount;

	#region methods

	#region lifecycle methods

	/// <summary>
	/// Raises the start event.
	/// </summary>
	protected override void OnStart()
	{
		ProjectileManager.OnProjectileHit += new ProjectileManager.ProjectileHit(ProjectileHitHandler);

		// Get the current playroom
		GameObject playroomObject = GameObject.FindWithTag("Playroom");
		// If no object is tagged Playroom, currentPlayroom keeps its previous value, and the loop
		// below reads that.
		if (playroomObject != null)
		{
			Playroom playroom = playroomObject.GetComponent<Playroom>();
			_gameManager.currentPlayroom = playroom;
		}

		hitNpcs = new List<PlayerContainer>();
		npcs = new List<PlayerContainer>();

		// Loop through all the npcs in the current playroom
		foreach (AbstractPlayroomItem playroomItem in _gameManager.currentPlayroom.children)
		{
			if (playroomItem.gameObject.tag == "Character")
			{
				PlayerContainer npc = playroomItem.gameObject.GetComponent<PlayerContainer>();
				if (npc != null)
				{
					npcs.Add(npc);
				}
			}
		}

		menuHitCount = 0;
		_music = AudioManager.PlayClipAtPosition("Theme_002", _gameManager.localPlayerContainer.transform.position);
		AudioManager.SetVolume(AudioManager.DEFAULT_VOLUME);
	}

	protected override void OnStop()
	{
		AudioManager.StopAudioSource(_music);
		// Removing a newly built delegate works because delegates compare equal by target and
		// method; removing it again in OnDestroy is a no-op.
		ProjectileManager.OnProjectileHit -= new ProjectileManager.ProjectileHit(ProjectileHitHandler);
		_music = null;
		hitNpcs = null;
		npcs = null;
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		ProjectileManager.OnProjectileHit -= new ProjectileManager.ProjectileHit(ProjectileHitHandler);
		_gameManager = null;
	}

	#endregion

	#region event handlers

	void ProjectileHitHandler (GameObject sender, GameObject collided)
	{
		if (collided.tag == "Character") {
			PlayerContainer collidedPlayerContainer = collided.gameObject.GetComponentInParent<PlayerContainer>();
			if (collidedPlayerContainer == null) {
				return; //need to return to avoid errors after npc is destroyed (i.e. null reference exceptions)
			}
			if (sender == _gameManager.localPlayerContainer.gameObject) {
				// On the first hit, this NPC targets only the local player and is dropped from
				// every other NPC's enemies. Its health is also set to 2.
				if (!hitNpcs.Contains (collidedPlayerContainer)) {
					hitNpcs.Add (collidedPlayerContainer);
					AbstractPlayerContainer localplayerContainer = _gameManager.localPlayerContainer.gameObject.GetComponent<AbstractPlayerContainer>();
					collidedPlayerContainer.enemies.Clear ();
					collidedPlayerContainer.enemies.Add (localplayerContainer);
					foreach (PlayerContainer playerContainer in npcs) {
						if (playerContainer.enemies.Contains (collidedPlayerContainer))
						{
							playerContainer.enemies.Remove(collidedPlayerContainer);
						}
					}
					collidedPlayerContainer.health = 2;
				} else {
					// A repeat hit ends the tutorial only when the NPC is not ducking,
					// hit-reacting or recovering.
					string state = collidedPlayerContainer.playerAnimator.currentState.Name;
					if (state != PlayerAnimatorStateType.Ducking.ToString()
						&& state != PlayerAnimatorStateType.HitReacting.ToString()
						&& state != PlayerAnimatorStateType.Recovering.ToString()) {
						StopTutorial();
					}
				}
			} else if (collidedPlayerContainer.gameObject == _gameManager.localPlayerContainer.gameObject)
			{
				// Clear the enemies list for the NPC
				PlayerContainer playerContainer = sender.GetComponent<PlayerContainer>();
				// When an NPC hits the local player, that NPC's deck becomes a single Taunt
				// starting at index 0. The player is then removed from every NPC's enemies before
				// the tutorial ends.
				if (playerContainer != null)
				{
					NPCPlayerController npcController = playerContainer.playerController as NPCPlayerController;
					npcController.actionDeck.Clear();
					npcController.actionDeck.Add(NPCActionType.Taunt);
					npcController.actionDeckIndex = 0;
				}
				foreach (PlayerContainer otherNpcPlayerContainer in npcs) {
					if (otherNpcPlayerContainer.enemies.Contains (collidedPlayerContainer))
					{
						otherNpcPlayerContainer.enemies.Remove(collidedPlayerContainer);
					}
				}
				StopTutorial();
			}
		}

		// Checked independently of the Character branch: the first signpost hit makes menuHitCount
		// 1, and the second makes it 2 and ends the tutorial.
		if (collided.tag == "SignpostCollider")
		{
			menuHitCount++;

			if(menuHitCount >= 2)
			{
				StopTutorial();
			}
		}
	}

	/// <summary>
	/// Clearing isNewUser before Stop records the flag in gameData whichever path ends the
	/// tutorial.
	/// </summary>
	private void StopTutorial()
	{
		_gameManager.gameData.isNewUser = false;
		Stop();
	}
		
	#endregion
	#region statics

	/// <summary>
	/// Create the specified gameManager.
	/// </summary>
	/// <param name="gameManager">Game manager.</param>
	public static MonitorTutorialAction Create(GameManager gameManager)
	{
		return new MonitorTutorialAction()
		{
			_gameManager = gameManager,
		};
	}

	#endregion
	#endregion
}
