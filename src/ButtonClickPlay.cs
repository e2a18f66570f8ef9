/*
 * Loads the WaveGame scene by name when Play is called.
 */
using UnityEngine;

public class ButtonClickPlay : MonoBehaviour 
{
	public void Play()
	{
		Application.LoadLevel("WaveGame");			
	}
}
