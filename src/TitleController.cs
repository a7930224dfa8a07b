using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level title card's text.
/// </summary>
public class TitleController : MonoBehaviour
{
	public Text text;

	public void SetText(string value)
	{
		text.text = value;
	}
}
