/*
 * Loads the Title scene by name when Play is called.
 */
using UnityEngine;

public class ButtonClickBack : MonoBehaviour 
{
	public void Play()
	{
		Application.LoadLevel("Title");
	}
}
