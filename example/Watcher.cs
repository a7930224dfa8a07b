/*
 * Each LateUpdate prints only what has changed since the last print. Three things are tracked: the
 * GameManager state name; a one-line view of pause (timeScale 0), XR, the start menu, the health
 * meter and the camera fade; and each playroom character's animator state and health. The stored
 * strings start out null, so the first frame prints all three.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR;

/// <summary>
/// Prints what a player would see change: the game's state, the pause, the VR switch, the start
/// menu, the health meter and the camera fade.
/// </summary>
public class Watcher : MonoBehaviour
{
	private string state;
	private string view;
	/// <summary>
	/// Keyed by container, so two characters with the same gameName are tracked apart.
	/// </summary>
	private Dictionary<AbstractPlayerContainer, string> characters = new Dictionary<AbstractPlayerContainer, string>();

	private void LateUpdate()
	{
		GameManager gameManager = GameManager.Instance;
		if (gameManager != null && gameManager.currentState != null && gameManager.currentState.Name != state) {
			state = gameManager.currentState.Name;
			Host.Print("[state] " + state);
		}
		CardboardPlatformMenu menu = FindObjectOfType<CardboardPlatformMenu>();
		HealthMeterController meter = FindObjectOfType<HealthMeterController>();
		string health = "";
		// Ends on the last active index: with pieces 0 to 2 active it is "2", and with none active
		// it stays empty.
		for (int i = 0; meter != null && i < meter.gameObjects.Count; i++) {
			if (meter.gameObjects[i].activeSelf) {
				health = i.ToString();
			}
		}
		string now = "paused " + (Time.timeScale == 0) + ", vr " + XRSettings.enabled
			+ ", start menu " + (menu != null && menu.startMenu.activeSelf)
			+ ", health meter " + health
			+ ", fading " + (gameManager != null && gameManager.cameraFadeController.isFading);
		if (now != view) {
			view = now;
			Host.Print("[view] " + view);
		}
		Playroom playroom = gameManager == null ? null : gameManager.currentPlayroom;
		// The checks on the playroom and its children come first, so a missing room or list just
		// skips the loop.
		for (int i = 0; playroom != null && playroom.children != null && i < playroom.children.Count; i++) {
			AbstractPlayerContainer character = playroom.children[i] as AbstractPlayerContainer;
			if (character != null && character.playerAnimator != null && character.playerAnimator.currentState != null) {
				string shown = character.playerAnimator.currentState.Name + ", health " + character.health;
				string last;
				// A character seen for the first time is not in the dictionary, so it always
				// prints once.
				if (!characters.TryGetValue(character, out last) || last != shown) {
					characters[character] = shown;
					Host.Print("[" + character.gameName + "] " + shown);
				}
			}
		}
	}
}
