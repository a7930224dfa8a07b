using UnityEngine;

/// <summary>
/// Serializable pair of a name and a Texture reference.
/// </summary>
[System.Serializable]
public class TextureData
{
	public string name;
	public Texture texture;
}
