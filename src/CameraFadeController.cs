using UnityEngine;

/// <summary>
/// A fade level, 1 black and 0 clear, that fadeIn moves to 0 and fadeOut to 1 over fadeTime
/// seconds of game time. isFading is true while the level moves. Starts black.
/// </summary>
public class CameraFadeController : MonoBehaviour
{
	public float fadeTime = 1f;
	public float fadeLevel = 1f;

	private float targetLevel;

	public bool isFading
	{
		get {return fadeLevel != targetLevel;}
	}

	private void Awake()
	{
		targetLevel = fadeLevel;
	}

	private void Update()
	{
		if(!isFading)
		{
			return;
		}
		float step = fadeTime > 0 ? Time.deltaTime / fadeTime : 1f;
		fadeLevel = Mathf.MoveTowards(fadeLevel, targetLevel, step);
	}

	public void fadeIn()
	{
		targetLevel = 0;
	}

	public void fadeOut()
	{
		targetLevel = 1;
	}
}
