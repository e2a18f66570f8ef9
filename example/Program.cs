/*
 * Plays the game without a user. It seeds the random numbers, opens the title level and presses
 * Story, Back and Play in turn. It then swipes the mouse on every 90th pass of its loop and prints
 * a status line every 60 passes, stopping when the title level comes back or after 7200 passes.
 */
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// The start: loads the levels through the engine stand-in, presses the menu's buttons and plays the game as a user would.
public static class Program
{
	public static void Main()
	{
		Random.InitState(3);
		Host.Levels = Scenes.Build;
		Host.Load("Title");
		Object.FindObjectOfType<ButtonClickStory>().Play();
		Pressed("Story");
		Object.FindObjectOfType<ButtonClickBack>().Play();
		Pressed("Back");
		Object.FindObjectOfType<ButtonClickPlay>().Play();
		Pressed("Play");

		Vector3[] swipes = { new Vector3(0, 2, 0), new Vector3(-2, 0.5f, 0), new Vector3(0, 2, 0), new Vector3(2, 0.5f, 0) };
		// A pass with a swipe steps five frames instead of one, so with the player alive the whole
		// time, 7200 passes run 7200 − 80 + 80 × 5 = 7520 frames, about 125 s of game time,
		// although the reports count passes as seconds.
		for (int frame = 1; frame <= 120 * 60; frame++) {
			if (frame % 90 == 0 && Scenes.Player.gameObject.activeSelf) {
				Vector3 at = Scenes.Player.transform.position;
				// frame / 90 picks the offsets in turn: pass 90 swipes by (−2, 0.5), pass 180
				// straight up, pass 270 by (2, 0.5) and pass 360 up again.
				Scenes.Swipe(at, at + swipes[frame / 90 % swipes.Length]);
			} else {
				Host.Step(1 / 60f);
			}
			if (Application.loadedLevelName == "Title") {
				Console.WriteLine("The player is dead: \"Title\" is loaded again.");
				return;
			}
			if (frame % 60 == 0)
				Report(frame / 60);
		}
		Console.WriteLine("120 s of play are over.");
	}

	static void Pressed(string button)
	{
		Host.Step(1 / 60f);
		Console.WriteLine($"{button} pressed: \"{Application.loadedLevelName}\" is loaded");
	}

	static void Report(int second)
	{
		Player player = Scenes.Player;
		// The texts are kept in x2, x3, x4 order, so this is the highest active one; when none is
		// active, the report prints x1.
		GameObject text = Scenes.MultiplierTexts.LastOrDefault(t => t.activeSelf);
		Console.WriteLine($"{second,3} s  player {(Vector2)player.transform.position} {player.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name,-9}"
			+ $" health {Scenes.Health._health} hearts {Shown(Scenes.Hearts)}  waves {GameObject.FindGameObjectsWithTag("Wave").Length}"
			+ $"  {text?.name ?? "x1"}  beat {(Scenes.Beat.Active() ? "on " : "off")}  Huey {(Vector2)Scenes.Huey.transform.position}"
			+ $"  obstacles {Object.FindObjectsOfType<ObstacleMove>().Length}");
	}

	public static int Shown(GameObject container) =>
		Enumerable.Range(0, container.transform.childCount).Count(i => container.transform.GetChild(i).gameObject.activeSelf);
}
