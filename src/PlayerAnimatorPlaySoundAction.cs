/*
 * A one-shot action that plays one named clip, or a clip from a list, at the container's position
 * and then stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerAnimatorPlaySoundAction : AbstractAction
{
	private AbstractPlayerAnimator _playerAnimator;
	private List<string> _clipNames = null;
	private string _clipName = null;

	protected override void OnStart()
	{
		// Stops without playing if the animator or its container is missing.
		if (_playerAnimator == null || _playerAnimator.playerContainer == null)
		{
			Stop();
			return;
		}

		// The single name takes precedence. The list is used only when no name was given, and a
		// null or empty list plays nothing.
		if (_clipName == null)
		{
			if (_clipNames == null || _clipNames.Count <= 0)
			{
				Stop();
				return;
			}
		}

		if (_clipName != null)
		{
			AudioManager.PlayClipAtPosition(_clipName, _playerAnimator.playerContainer.transform.position);
		}
		else if (_clipNames != null)
		{
			AudioManager.PlayClipAtPosition(_clipNames, _playerAnimator.playerContainer.transform.position);
		}

		Stop();
	}


	protected override void OnDestroy()
	{
		_playerAnimator = null;
		_clipNames = null;
	}

	public static PlayerAnimatorPlaySoundAction Create(AbstractPlayerAnimator playerAnimator, string clipName)
	{
		return new PlayerAnimatorPlaySoundAction { _playerAnimator = playerAnimator, _clipName = clipName };
	}

	public static PlayerAnimatorPlaySoundAction Create(AbstractPlayerAnimator playerAnimator, List<string> clipNames)
	{
		// The list is stored by reference, so later changes to it by the caller are seen when the
		// action starts.
		return new PlayerAnimatorPlaySoundAction { _playerAnimator = playerAnimator, _clipNames = clipNames };
	}
}
