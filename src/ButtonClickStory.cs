/*
 * Loads the Story scene by name when Play is called.
 */
using UnityEngine;

public class ButtonClickStory : MonoBehaviour 
{
	public void Play()
	{
		Application.LoadLevel("Story");			
	}
}
