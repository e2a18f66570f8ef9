using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static void Load(string level)
	{
		Random.InitState(1);
		Host.Levels = Scenes.Build;
		Host.Load(level);
	}

	static void Play(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60); i++)
			Host.Step(1 / 60f);
	}

	static Player Player => Scenes.Player;
	static Vector3 At => Player.transform.position;
	static SpriteRenderer Renderer(Component c, int child) => c.transform.GetChild(child).GetComponent<SpriteRenderer>();
	static GameObject[] Waves => GameObject.FindGameObjectsWithTag("Wave");
	static MultiplierController Multiplier => Object.FindObjectOfType<MultiplierController>();

	static GameObject Hurt(Vector3 at)
	{
		var hurt = new GameObject("rock") { tag = "Hurt" };
		hurt.transform.position = at;
		hurt.AddComponent<CircleCollider2D>();
		return hurt;
	}

	class Heading : Actor
	{
		public string Of(Vector2 motion)
		{
			_motion = motion;
			Update();
			return _direction.ToString();
		}
	}

	[Fact]
	public void MenuButtonsLoadTheirLevels()
	{
		Load("Title");
		Object.FindObjectOfType<ButtonClickStory>().Play();
		Play(1 / 60f);
		Assert.Equal("Story", Application.loadedLevelName);
		Object.FindObjectOfType<ButtonClickBack>().Play();
		Play(1 / 60f);
		Assert.Equal("Title", Application.loadedLevelName);
		Object.FindObjectOfType<ButtonClickPlay>().Play();
		Play(1 / 60f);
		Assert.Equal("WaveGame", Application.loadedLevelName);
		Assert.NotNull(Object.FindObjectOfType<Player>());
	}

	[Fact]
	public void SwipeSpawnsAWaveAtThePressMovingAlongItThatIsGoneAfterTwoSeconds()
	{
		Load("WaveGame");
		Scenes.Swipe(new Vector3(1, 1, 0), new Vector3(1.3f, 3, 0));
		GameObject wave = Assert.Single(Waves);
		Assert.Equal(1, wave.transform.position.x, 0.01f);
		Play(0.5f);
		Assert.True(wave.transform.position.y > 1.2f);
		Assert.True(Renderer(wave.transform, 0).gameObject.activeSelf);
		Assert.False(Renderer(wave.transform, 1).gameObject.activeSelf);
		Assert.Equal(2, Program.Shown(Scenes.WaveIcons));
		Play(1.6f);
		Assert.Empty(Waves);
	}

	[Fact]
	public void SidewaysSwipesGiveFlatWavesAtMostThreeAreOutAndAZeroSwipeDoesNothing()
	{
		Load("WaveGame");
		Scenes.Swipe(new Vector3(1, 1, 0), new Vector3(3, 0.7f, 0));
		Scenes.Swipe(new Vector3(1, 1, 0), new Vector3(-1, 1.2f, 0));
		Wave right = Waves[0].GetComponent<Wave>(), left = Waves[1].GetComponent<Wave>();
		Assert.True((right.GetMotion() - new Vector2(1, 0.1f).normalized * 4).magnitude < 0.01f);
		Assert.True((left.GetMotion() - new Vector2(-1, 0.1f).normalized * 4).magnitude < 0.01f);
		Play(1 / 60f);
		Assert.False(Renderer(right, 1).flipX);
		Assert.True(Renderer(left, 1).flipX);
		Assert.True(Renderer(left, 1).gameObject.activeSelf);
		Scenes.Swipe(Vector3.zero, Vector3.zero);
		Assert.Equal(2, Waves.Length);
		Scenes.Swipe(Vector3.zero, Vector2.up);
		Scenes.Swipe(Vector3.zero, Vector2.up);
		Assert.Equal(3, Waves.Length);
		Assert.Equal(0, Program.Shown(Scenes.WaveIcons));
	}

	[Fact]
	public void ActorReadsEightDirectionSectors()
	{
		var heading = new Heading();
		Assert.Equal("Up", heading.Of(Vector2.zero));
		Assert.Equal("Up", heading.Of(new Vector2(-0.41f, 1)));
		Assert.Equal("UpRight", heading.Of(new Vector2(-0.42f, 1)));
		Assert.Equal("Right", heading.Of(new Vector2(-1, 0)));
		Assert.Equal("DownRight", heading.Of(new Vector2(-1, -1)));
		Assert.Equal("Down", heading.Of(new Vector2(0, -1)));
		Assert.Equal("DownLeft", heading.Of(new Vector2(1, -1)));
		Assert.Equal("Left", heading.Of(new Vector2(1, 0)));
		Assert.Equal("UpLeft", heading.Of(new Vector2(1, 1)));
	}

	[Fact]
	public void TouchingAWaveSendsThePlayerAlongItAtFullSpeedThatFallsOff()
	{
		Load("WaveGame");
		Scenes.Swipe(At, At + new Vector3(0, 2, 0));
		Play(0.1f);
		float speed = Player.GetSpeed();
		Assert.InRange(speed, 0.45f, 0.5f);
		Assert.True(At.y > -2);
		Assert.StartsWith("up", Renderer(Player, 0).sprite.name);
		Assert.Equal("_boardUpSprite", Renderer(Player, 1).sprite.name);
		Assert.True(Player.transform.localScale.x < 2);
		Play(1);
		Assert.True(Player.GetSpeed() < speed);
	}

	[Fact]
	public void ThePlayerTurnsBackAtTheSideBorder()
	{
		Load("WaveGame");
		Scenes.Swipe(At, At + new Vector3(2, 0, 0));
		float farthest = 0;
		for (int i = 0; i < 90; i++) {
			Play(1 / 60f);
			farthest = Math.Max(farthest, At.x);
		}
		Assert.True(farthest > 2.2f);
		Assert.True(At.x < farthest - 1);
		Assert.Equal("_boardRightSprite", Renderer(Player, 1).sprite.name);
	}

	[Fact]
	public void LoudSamplesTriggerTheBeatMarkerAndZoom()
	{
		Load("WaveGame");
		Play(1.8f);
		Assert.False(Scenes.Beat.Active());
		Play(0.2f);
		Assert.True(Scenes.Beat.Active());
		Assert.True(Camera.main.orthographicSize > 5.1f);
		Play(1);
		Assert.False(Scenes.Beat.Active());
		Assert.Equal(5, Camera.main.orthographicSize, 0.01f);
	}

	[Fact]
	public void AWaveCaughtOnTheBeatBoostsTintsAndShowsTheMultiplier()
	{
		Load("WaveGame");
		Play(2);
		Scenes.Swipe(At, At + new Vector3(0, 2, 0));
		Play(1 / 60f);
		Assert.InRange(Player.GetSpeed(), 0.7f, 0.75f);
		Assert.InRange(Player.GetComponent<ParticleSystem>().startLifetime, 0.7f, 0.75f);
		Assert.True(Renderer(Player, 0).color.r < 0.5f);
		Assert.True(Renderer(Player, 1).color.r < 0.5f);
		Assert.True(Scenes.MultiplierTexts[0].activeSelf);
		Assert.False(Scenes.MultiplierTexts[1].activeSelf);
	}

	[Fact]
	public void TheMultiplierCountsEachWaveOnceAndResetsThreeSecondsAfterTheLastHit()
	{
		Load("WaveGame");
		var wave = new GameObject("wave");
		Multiplier.Hit(wave);
		Multiplier.Hit(wave);
		Assert.False(Scenes.MultiplierTexts[1].activeSelf);
		Play(3.1f);
		Multiplier.Hit(new GameObject("other wave"));
		Assert.False(Scenes.MultiplierTexts[1].activeSelf);
	}

	[Fact]
	public void ObstaclesSpawnAtTheTopAndFallFasterAndSmallerWithThePlayersSpeed()
	{
		Load("WaveGame");
		Play(1.9f);
		Assert.Empty(Object.FindObjectsOfType<ObstacleMove>());
		Play(0.2f);
		Transform obstacle = Assert.Single(Object.FindObjectsOfType<ObstacleMove>()).transform;
		Assert.InRange(obstacle.position.x, -4, 4);
		float y = obstacle.position.y;
		Play(0.5f);
		float restingFall = y - obstacle.position.y;
		Assert.InRange(obstacle.position.y, 4, 6);
		Assert.Equal(1, obstacle.localScale.x, 0.01f);
		Scenes.Swipe(At, At + new Vector3(0, 2, 0));
		y = obstacle.position.y;
		Play(0.5f);
		Assert.True(y - obstacle.position.y > restingFall + 0.5f);
		Assert.True(obstacle.localScale.x < 0.99f);
		Play(3.5f);
		Assert.InRange(Object.FindObjectsOfType<ObstacleMove>().Length, 2, 3);
	}

	[Fact]
	public void AHurtCostsAHeartStopsThePlayerAndResetsTheMultiplierThenNothingHurtsFor2Seconds()
	{
		Load("WaveGame");
		Multiplier.Hit(new GameObject("wave"));
		GameObject rock = Hurt(At);
		Play(1 / 60f);
		Assert.Equal(2, Scenes.Health._health);
		Assert.Equal(2, Program.Shown(Scenes.Hearts));
		Assert.Equal(0, Player.GetSpeed());
		Assert.StartsWith("hurt", Renderer(Player, 0).sprite.name);
		Assert.True(Renderer(Player, 0).color.g < 0.1f);
		Assert.True(Player.GetComponent<AudioSource>().isPlaying);
		Multiplier.Hit(new GameObject("next wave"));
		Assert.False(Scenes.MultiplierTexts[1].activeSelf);

		rock.transform.position = new Vector3(9, 9, 0);
		Play(0.1f);
		rock.transform.position = At;
		Play(0.1f);
		Assert.Equal(2, Scenes.Health._health);
		rock.transform.position = new Vector3(9, 9, 0);
		Play(2);
		Assert.StartsWith("up", Renderer(Player, 0).sprite.name);
		rock.transform.position = At;
		Play(1 / 60f);
		Assert.Equal(1, Scenes.Health._health);
	}

	[Fact]
	public void AtNoHealthADeadPlayerAndBoardDriftOffAndBogusLeadsBackToTheTitle()
	{
		Load("WaveGame");
		Play(1 / 60f);
		Scenes.Health._health = 1;
		Hurt(At);
		Play(1 / 60f);
		Assert.False(Player.gameObject.activeSelf);
		Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name is "ouch" or "argh");
		Rotate dead = Object.FindObjectOfType<Rotate>();
		BoardDead board = Object.FindObjectOfType<BoardDead>();
		Vector3 start = dead.transform.position;
		Play(1);
		Assert.NotEqual(start, dead.transform.position);
		Assert.NotEqual(0, dead.transform.rotation.eulerAngles.z);
		Assert.StartsWith("_board", board.GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(dead.transform.GetChild(0).gameObject.activeSelf);
		Play(0.6f);
		Assert.True(dead.transform.GetChild(0).gameObject.activeSelf);
		Play(2);
		Assert.Equal("Title", Application.loadedLevelName);
	}

	[Fact]
	public void HueyComesDownFollowsShakesAFistAndSlapsABulletWave()
	{
		Load("WaveGame");
		Play(1 / 60f);
		Scenes.Health._health = 99;
		Play(9.9f);
		Assert.Equal(10, Scenes.Huey.transform.position.y, 0.01f);
		Play(2.1f);
		Assert.True(Scenes.Huey.transform.position.y < 4);
		Play(2.5f);
		SpriteRenderer hand = new[] { Renderer(Scenes.Huey, 0), Renderer(Scenes.Huey, 1) }.Single(h => h.color.g < 0.9f);
		Assert.Equal("fist", hand.sprite.name);
		Play(2);
		Assert.Equal("palm", hand.sprite.name);
		Assert.Contains(GameObject.FindGameObjectsWithTag("Hurt"), o => o.name == "bullet wave");
		Play(1);
		Assert.Equal("fist", hand.sprite.name);
	}

	[Fact]
	public void HueyToldToStopFinishesHisSlapLeavesAndComesBackTenSecondsLater()
	{
		Load("WaveGame");
		Play(1 / 60f);
		Scenes.Health._health = 99;
		Play(15);
		Player.transform.position = new Vector3(3.5f, -2, 0);
		for (int i = 0; i < 3; i++)
			Multiplier.Hit(new GameObject("wave"));
		Play(2.5f);
		Assert.True(Scenes.Huey.transform.position.y < 4);
		Play(2.5f);
		Assert.True(Scenes.Huey.transform.position.y > 5);
		Play(11);
		Assert.True(Scenes.Huey.transform.position.y < 4);
	}
}
