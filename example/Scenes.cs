/*
 * Makes the objects of each level by name, as a scene load would, and gives the title and story
 * levels only their buttons. The wave level's scripts are wired by writing their fields by name
 * through Host.Set, and templates are passed to Host.Prefab only after their own fields are set.
 * The public statics keep the latest wave level's main objects for Program, and ScreenPoint and
 * Swipe turn world points into mouse input.
 */
using System.Linq;
using UnityEngine;

// Builds each level's objects in code, as loading its scene in Unity would. Sprites and clips are named blanks.
public static class Scenes
{
	/// <summary>
	/// These are assigned only by WaveGame and are overwritten each time it runs, so they stay null
	/// until the wave level is first built.
	/// </summary>
	public static Player Player;
	public static HealthController Health;
	public static GameObject Hearts, WaveIcons;
	public static GameObject[] MultiplierTexts;
	public static BeatHit Beat;
	public static Huey Huey;

	/// <summary>
	/// These field names are shared by Player and BoardDead; each field gets a sprite named after
	/// the field itself.
	/// </summary>
	static readonly string[] BoardSprites = { "_boardUpSprite", "_boardRightUpSprite", "_boardLeftUpSprite", "_boardRightSprite", "_boardLeftSprite" };

	public static void Build(string level)
	{
		if (level == "Title") {
			new GameObject("Play").AddComponent<ButtonClickPlay>();
			new GameObject("Story").AddComponent<ButtonClickStory>();
		} else if (level == "Story") {
			new GameObject("Back").AddComponent<ButtonClickBack>();
		} else if (level == "WaveGame") {
			WaveGame();
		}
	}

	static void WaveGame()
	{
		// It is tagged MainCamera so that Camera.main, which searches by that tag, finds it for
		// ScreenPoint.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();

		var marker = new GameObject("Beat marker");
		marker.transform.localScale = Vector3.zero;
		marker.AddComponent<SpriteRenderer>().sprite = Art("beat");
		Beat = marker.AddComponent<BeatHit>();

		var audio = new GameObject("Audio");
		AudioSource music = audio.AddComponent<AudioSource>();
		music.clip = AudioClip.Create("music", 16000, 1, 8000, false);
		music.Play();
		AudioSource threshold = audio.AddComponent<AudioSource>();
		threshold.clip = AudioClip.Create("beats", 16000, 1, 8000, false);
		// Over the clip's 2 s (16000 samples at 8000 Hz), only the first 800 samples, 0.1 s, are
		// 0.5, and the rest stay 0.
		threshold.clip.SetData(Enumerable.Range(0, 16000).Select(i => i < 800 ? 0.5f : 0).ToArray(), 0);
		threshold.Play();
		Set(audio.AddComponent<AudioManager>(), "_beatHit", Beat, "_audioSourceMain", music, "_audioSourceThreshold", threshold);

		GameObject wave = Body("Wave", "Wave", Vector3.zero);
		Set(wave.AddComponent<Wave>(), "_waveUpSprite", Renderer(wave, "wave up"), "_waveSideSprite", Renderer(wave, "wave side"));
		Set(new GameObject("Input").AddComponent<InputController>(), "WavePrefab", Host.Prefab(wave));

		var hud = new GameObject("HUD");
		Hearts = Child(hud, "Hearts");
		WaveIcons = Child(hud, "Wave icons");
		Health = hud.AddComponent<HealthController>();
		Set(Health, "_heartContainer", Hearts, "_waveContainer", WaveIcons, "_heartsPrefab", Host.Prefab(SpriteObject("heart")), "_waveIconPrefab", Host.Prefab(SpriteObject("wave icon")));

		GameObject playerObject = Body("Player", "Untagged", new Vector3(0, -2, 0));
		playerObject.AddComponent<AudioSource>();
		// The multiplier is made before the player because Player's _multiplier field needs it,
		// while its own fields wait until the texts and Huey exist.
		var multiplier = new GameObject("Multiplier").AddComponent<MultiplierController>();
		Player = playerObject.AddComponent<Player>();
		// The body renderer is made before the board renderer, so body becomes the player's child
		// 0, whose sprite name Program reports.
		Set(Player, "_healthController", Health, "_multiplier", multiplier, "_beatHit", Beat,
			"_hurtSounds", new[] { AudioClip.Create("ouch", 800, 1, 8000, false), AudioClip.Create("argh", 800, 1, 8000, false) },
			"_hurtSprite", Frames("hurt", 3), "_upSprite", Frames("up", 4), "_sideUpSprite", Frames("side up", 4), "_sideSprite", Frames("side", 4),
			"_sprite", Renderer(playerObject, "body"), "_boardSprite", Renderer(playerObject, "board"),
			"_particleSystem", playerObject.AddComponent<ParticleSystem>(), "_deadPlayer", DeadPlayer(), "_deadBoard", DeadBoard());
		foreach (string field in BoardSprites)
			Set(Player, field, Art(field));

		// The texts start inactive and are kept in this order, which Program relies on when it
		// picks the last active one.
		MultiplierTexts = new[] { "x2", "x3", "x4" }.Select(text => new GameObject(text)).ToArray();
		foreach (GameObject text in MultiplierTexts)
			text.SetActive(false);

		var hueyObject = new GameObject("Huey");
		hueyObject.transform.position = new Vector3(0, 10, 0);
		Huey = hueyObject.AddComponent<Huey>();
		// Child offsets each hand by 1.5 from Huey's (0, 10), so the hands sit at (−1.5, 10) and
		// (1.5, 10).
		Set(Huey, "_handLeft", Renderer(hueyObject, "left hand", -1.5f), "_handRight", Renderer(hueyObject, "right hand", 1.5f),
			"_fist", Art("fist"), "_palm", Art("palm"), "_player", Player, "_bulletWave", Obstacle("bullet wave"));
		Set(multiplier, "_text", MultiplierTexts, "_huey", Huey);

		Set(new GameObject("Obstacles").AddComponent<ObstacleController>(), "_spawnObstacles", new[] { Obstacle("rock"), Obstacle("buoy") });
	}

	static GameObject DeadPlayer()
	{
		GameObject dead = SpriteObject("dead player");
		GameObject bogus = Child(dead, "bogus");
		bogus.SetActive(false);
		Set(dead.AddComponent<Rotate>(), "_bogusText", bogus);
		return Host.Prefab(dead);
	}

	static GameObject DeadBoard()
	{
		GameObject dead = SpriteObject("dead board");
		BoardDead board = dead.AddComponent<BoardDead>();
		foreach (string field in BoardSprites)
			Set(board, field, Art(field));
		return Host.Prefab(dead);
	}

	/// <summary>
	/// The obstacle is tagged Hurt, carries its sprite on the object itself rather than on a child,
	/// and gets the ObstacleMove component that Program counts.
	/// </summary>
	static GameObject Obstacle(string name)
	{
		GameObject obstacle = Body(name, "Hurt", Vector3.zero);
		obstacle.AddComponent<SpriteRenderer>().sprite = Art(name);
		obstacle.AddComponent<ObstacleMove>();
		return Host.Prefab(obstacle);
	}

	static GameObject SpriteObject(string name)
	{
		var obj = new GameObject(name);
		obj.AddComponent<SpriteRenderer>().sprite = Art(name);
		return obj;
	}

	static GameObject Body(string name, string tag, Vector3 position)
	{
		var body = new GameObject(name) { tag = tag };
		body.transform.position = position;
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<CircleCollider2D>();
		return body;
	}

	/// <summary>
	/// The position is set before the parent, and the parent setter keeps the world position, so
	/// the child ends at the parent's position plus x.
	/// </summary>
	static GameObject Child(GameObject parent, string name, float x = 0)
	{
		var child = new GameObject(name);
		child.transform.position = parent.transform.position + new Vector3(x, 0, 0);
		child.transform.parent = parent.transform;
		return child;
	}

	static SpriteRenderer Renderer(GameObject parent, string name, float x = 0)
	{
		SpriteRenderer renderer = Child(parent, name, x).AddComponent<SpriteRenderer>();
		renderer.sprite = Art(name);
		return renderer;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	static Sprite[] Frames(string name, int count) => Enumerable.Range(0, count).Select(i => Art(name + " " + i)).ToArray();

	/// <summary>
	/// Reads the arguments in pairs, a field name and then its value, so it needs an even count;
	/// each pair goes to Host.Set in order.
	/// </summary>
	static void Set(object target, params object[] fieldsAndValues)
	{
		for (int i = 0; i < fieldsAndValues.Length; i += 2)
			Host.Set(target, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
	}

	// Where a point of the world shows on the screen, for the mouse.
	public static Vector3 ScreenPoint(Vector3 world)
	{
		Camera camera = Camera.main;
		// With the camera's size 5 and height 1000 px, unit is 0.01 world units per pixel, so
		// world (0, −2) under a camera at (0, 0) gives screen (0 / 0.01 + 300, −200 + 500) = (300,
		// 300).
		float unit = 2 * camera.orthographicSize / camera.pixelHeight;
		return new Vector3((world.x - camera.transform.position.x) / unit + camera.pixelWidth / 2f, (world.y - camera.transform.position.y) / unit + camera.pixelHeight / 2f, 0);
	}

	// A mouse swipe across the screen, a few frames long, from one point of the world to another.
	public static void Swipe(Vector3 from, Vector3 to)
	{
		// The button goes down at the start point and is held for four frames, then comes up at
		// the end point with one more frame, so the pointer jumps with no points in between.
		Host.Mouse(ScreenPoint(from), true);
		for (int i = 0; i < 4; i++)
			Host.Step(1 / 60f);
		Host.Mouse(ScreenPoint(to), false);
		Host.Step(1 / 60f);
	}
}
