/*
 * Exercises AudioManager's static play and stop calls and AudioFadeAction inside a booted game.
 * Each played clip prints "[sound] name" to the host output. The tests check the returned sources'
 * positions and active flags and AudioListener.volume over game time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// AudioManager's clips, sources and volume, and AudioFadeAction.
/// </summary>
public class SoundTests
{
	[Fact]
	public void NamedClipPlaysAndItsFinishedSourceGoesBackToThePool()
	{
		using (Game game = new Game()) {
			// An unknown name and an empty name list both return null, and stopping a null source
			// is accepted without throwing.
			Assert.Null(AudioManager.PlayClipAtPosition("Unknown_01", Vector3.zero));
			Assert.Null(AudioManager.PlayClipAtPosition(new List<string>(), Vector3.zero));
			AudioManager.StopAudioSource(null);
			AudioSource source = AudioManager.PlayClipAtPosition("Hit_01", new Vector3(1f, 2f, 3f));
			Assert.Equal("[sound] Hit_01", Host.output[Host.output.Count - 1]);
			Assert.Equal(new Vector3(1f, 2f, 3f), source.transform.position);
			game.Run("wait 0.6");
			// Hit_01 is shorter than 0.6 s, so by then its source has been deactivated.
			Assert.False(source.gameObject.activeSelf);
		}
	}

	[Fact]
	public void ChildClipFollowsItsParentUntilAllSourcesStop()
	{
		using (Game game = new Game()) {
			GameObject walker = new GameObject("Walker");
			AudioSource walk = AudioManager.PlayClipAsChild(new List<string> { "Walk_01" }, walker.transform);
			AudioSource theme = AudioManager.PlayClipAtPosition("Theme_001", Vector3.zero);
			walker.transform.position = new Vector3(5f, 0f, 0f);
			// The child source follows its parent when the parent moves.
			Assert.Equal(walker.transform.position, walk.transform.position);
			AudioManager.StopAllAudioSources();
			Assert.False(walk.isPlaying || theme.isPlaying);
			Assert.False(walk.gameObject.activeSelf || theme.gameObject.activeSelf);
		}
	}

	[Fact]
	public void VolumeIsSetAtOnceOrFadedOverTheFadeTime()
	{
		using (Game game = new Game(returning: true)) {
			game.WaitFor("[sound] Theme_003 (loop)");
			AudioManager.SetVolume(0.3f);
			Assert.Equal(0.3f, AudioListener.volume);
			AudioManager.SetVolume(AudioManager.DEFAULT_VOLUME);
			// Halfway through a fade of about one second the volume is near 0.5, and after 1.05 s
			// it is 0. Fading in over 1.05 s then restores DEFAULT_VOLUME exactly.
			AudioFadeAction.Create(Game.Manager, false).Start();
			game.Run("wait 0.5");
			Assert.InRange(AudioListener.volume, 0.45f, 0.55f);
			game.Run("wait 0.55");
			Assert.Equal(0f, AudioListener.volume);
			AudioFadeAction.Create(Game.Manager, true).Start();
			game.Run("wait 1.05");
			Assert.Equal(AudioManager.DEFAULT_VOLUME, AudioListener.volume);
		}
	}
}
