using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game over screen. Return raises ClickHandler once, when someone listens.
/// </summary>
public class MenuGameOverController : MonoBehaviour
{
	public static event EventHandler ClickHandler;

	public Text text;

	private bool isClicked;

	private void Start()
	{
		if(text != null)
		{
			text.text = "Game over";
		}
	}

	private void Update()
	{
		if(isClicked || !Input.GetKeyDown(KeyCode.Return))
		{
			return;
		}
		EventHandler handler = ClickHandler;
		if(handler != null)
		{
			isClicked = true;
			handler(this, EventArgs.Empty);
		}
	}
}
