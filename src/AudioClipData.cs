/*
 * Serializable record pairing a named audio clip with a loop flag.
 */
using UnityEngine;
using UnityEngine.Assertions;

[System.Serializable]
public class AudioClipData
{
    public string name;
    public AudioClip audioClip;
    public bool loop;
}
