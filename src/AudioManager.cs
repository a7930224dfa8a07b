using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the named clips of audioClipDatas on AudioSources from ObjectPoolManager's AudioSourcePool.
/// A finished one-shot source goes back to the pool in Update. FadeIn and FadeOut move the master
/// volume (AudioListener.volume) over fadeTime seconds of game time. The static calls do nothing
/// (or return null) when there is no instance.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public const float DEFAULT_VOLUME = 1f;

	public static AudioManager Instance;

	public List<AudioClipData> audioClipDatas = new List<AudioClipData>();
	public float fadeTime = 1f;

	private List<AudioSource> sources = new List<AudioSource>();
	/// <summary>
	/// Started since the last Update, so not yet checked for having finished.
	/// </summary>
	private List<AudioSource> newSources = new List<AudioSource>();
	private bool isFading;
	private float fadeTarget = DEFAULT_VOLUME;

	private void Awake()
	{
		Instance = this;
	}

	private void Update()
	{
		for(int i = sources.Count - 1; i >= 0; i--)
		{
			AudioSource source = sources[i];
			if(source == null)
			{
				// destroyed, e.g. with a parent that a scene load removed
				sources.RemoveAt(i);
			}
			else if(!source.loop && !source.isPlaying && !newSources.Contains(source))
			{
				sources.RemoveAt(i);
				ReturnSource(source);
			}
		}
		newSources.Clear();

		if(isFading)
		{
			float step = fadeTime > 0 ? Time.deltaTime * DEFAULT_VOLUME / fadeTime : DEFAULT_VOLUME;
			AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, fadeTarget, step);
			if(AudioListener.volume == fadeTarget)
			{
				isFading = false;
			}
		}
	}

	private AudioSource Play(string clipName, Vector3 position, Transform parent)
	{
		AudioClipData clipData = FindClipData(clipName);
		if(clipData == null)
		{
			return null;
		}

		GameObject sourceObject = ObjectPoolManager.Instance.AudioSourcePool.GetObject();
		if(parent != null)
		{
			sourceObject.transform.SetParent(parent);
			sourceObject.transform.localPosition = Vector3.zero;
		}
		else
		{
			sourceObject.transform.position = position;
		}

		AudioSource source = sourceObject.GetComponent<AudioSource>();
		source.clip = clipData.audioClip;
		source.loop = clipData.loop;
		source.Play();

		sources.Add(source);
		newSources.Add(source);
		return source;
	}

	private AudioClipData FindClipData(string clipName)
	{
		if(clipName == null)
		{
			return null;
		}
		foreach(AudioClipData clipData in audioClipDatas)
		{
			if(clipData.name == clipName)
			{
				return clipData;
			}
		}
		return null;
	}

	private void ReturnSource(AudioSource source)
	{
		source.Stop();
		ObjectPoolManager.Instance.AudioSourcePool.ReturnObject(source.gameObject);
	}

	private static string PickName(List<string> names)
	{
		if(names == null || names.Count == 0)
		{
			return null;
		}
		return names[Random.Range(0, names.Count)];
	}

	public static AudioSource PlayClipAtPosition(string name, Vector3 position)
	{
		if(Instance == null)
		{
			return null;
		}
		return Instance.Play(name, position, null);
	}

	/// <summary>
	/// Plays one of the names, chosen at random.
	/// </summary>
	public static AudioSource PlayClipAtPosition(List<string> names, Vector3 position)
	{
		if(Instance == null)
		{
			return null;
		}
		return Instance.Play(PickName(names), position, null);
	}

	/// <summary>
	/// Plays one of the names, chosen at random, on a source that follows the parent.
	/// </summary>
	public static AudioSource PlayClipAsChild(List<string> names, Transform parent)
	{
		if(Instance == null || parent == null)
		{
			return null;
		}
		return Instance.Play(PickName(names), Vector3.zero, parent);
	}

	public static void StopAudioSource(AudioSource source)
	{
		if(Instance == null || source == null)
		{
			return;
		}
		Instance.sources.Remove(source);
		Instance.newSources.Remove(source);
		Instance.ReturnSource(source);
	}

	public static void StopAllAudioSources()
	{
		if(Instance == null)
		{
			return;
		}
		foreach(AudioSource source in Instance.sources)
		{
			if(source != null)
			{
				Instance.ReturnSource(source);
			}
		}
		Instance.sources.Clear();
		Instance.newSources.Clear();
	}

	/// <summary>
	/// Sets the master volume at once, ending any fade.
	/// </summary>
	public static void SetVolume(float volume)
	{
		if(Instance == null)
		{
			return;
		}
		Instance.isFading = false;
		AudioListener.volume = volume;
	}

	public static void FadeIn()
	{
		if(Instance == null)
		{
			return;
		}
		Instance.fadeTarget = DEFAULT_VOLUME;
		Instance.isFading = true;
	}

	public static void FadeOut()
	{
		if(Instance == null)
		{
			return;
		}
		Instance.fadeTarget = 0;
		Instance.isFading = true;
	}
}
