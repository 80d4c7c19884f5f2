/*
 * Covers the start and end of a run: leaving the menu with a chosen character, pausing with Escape
 * and resuming, the sky colour following the distance, and the game-over screen with its restart,
 * achievements and menu buttons. Each test resets everything with Game.Load and moves time with
 * Engine.Frame and Scenes.Run, so results depend only on the frame steps given.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PlayLoadsTheGameAndTheChosenCharacterCrashes()
	{
		Game.Load("menu");
		GameObject music = GameObject.Find("Music");
		Scenes.Press("Blueberry");
		Scenes.Press("Play");
		Scenes.Run(0.3f);
		Assert.Equal("game", Engine.loadedLevel);
		// The music object made in the menu survives the level load and is still the singleton's
		// instance.
		Assert.Same(music, MyUnitySingleton.GetInstance().gameObject);
		Assert.Same(music, GameObject.Find("Music"));
		Game.HitByGull();
		Engine.Frame(Scenes.STEP);
		// Picks the crash sprite that is not the board; its frame must match the character chosen
		// in the menu.
		Sprite robot = Game.Manager.sprites.First(s => s.client.GetComponent<PlayerDies>() && !s.client.GetComponent<PlayerDies>()._board);
		Assert.Equal(Game.Manager.PixelCoordToUVCoord(339, 370), robot.lowerLeftUV);
	}

	[Fact]
	public void EscapePausesAndATapGoesOn()
	{
		Game.Load("game");
		Engine.Frame(Scenes.STEP);
		GameObject exit = GameObject.Find("Exit");
		// The exit button sits far below the view until the pause moves it up.
		Assert.True(exit.transform.position.y < -49);
		Input.keys.Add(KeyCode.Escape);
		Engine.Frame(Scenes.STEP);
		Assert.True(Pause._paused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(exit.transform.position.y > -1);
		float distance = Player.DISTANCE;
		Scenes.Run(0.5f);
		// While the time scale is 0, the distance does not grow.
		Assert.Equal(distance, Player.DISTANCE);
		Scenes.Tap(new Vector3(400, 100, 0));
		Assert.False(Pause._paused);
		Assert.Equal(1, Time.timeScale);
		// A tap near the top-left corner pauses the game again.
		Scenes.Tap(new Vector3(10, Screen.height - 10, 0));
		Assert.True(Pause._paused);
		Scenes.Tap(Scenes.ScreenPoint(exit.transform.position));
		Scenes.Run(0.3f);
		Assert.Equal("menu", Engine.loadedLevel);
	}

	[Fact]
	public void TheSkyMovesOnWithTheDistanceAndNightBringsBats()
	{
		Game.Load("game");
		BackgroundHandler sky = Game.Find<BackgroundHandler>();
		Player.DISTANCE = 50;
		Engine.Frame(Scenes.STEP);
		// 50 is halfway between the first two 100-metre steps, so the green channel must be the
		// midpoint of colours 0 and 1, compared to one decimal place.
		Assert.Equal(Color.Lerp(sky._bgColors[0], sky._bgColors[1], 0.5f).g, Camera.main.backgroundColor.g, 1);
		Player.DISTANCE = 150;
		Engine.Frame(Scenes.STEP);
		Assert.Equal(Color.Lerp(sky._bgColors[1], sky._bgColors[2], 0.5f).g, Camera.main.backgroundColor.g, 1);
		// One frame at each of 250, 350 and 450 brings the night scale to 1.
		for (int d = 250; d <= 450; d += 100)
		{
			Player.DISTANCE = d;
			Engine.Frame(Scenes.STEP);
		}
		Assert.Equal(1, BackgroundHandler._nightScale);
		Game.Find<Spawner>().newSpawnInstance();
		Gull bat = Game.Find<Gull>();
		// At night the next spawn is a bat, shown by a UV taken from the bat animation frames.
		Assert.Contains(Game.Manager.sprites.First(s => s.client == bat.gameObject).lowerLeftUV, Player.BAT_ANIMATION);
	}

	[Fact]
	public void GameOverOffersARestartFromTheDistanceAndItsButtonsWork()
	{
		Game.Load("game");
		Player.DISTANCE = 620;
		Engine.Frame(Scenes.STEP);
		Game.HitByGull();
		Scenes.Run(2);
		GameOver gameOver = Game.Find<GameOver>();
		// At 620 m the restart offer rounds down to 500, shown as 0.5km and saved under the
		// continue key.
		Assert.Equal("Restart from 0.5km", gameOver._continueText.text);
		Assert.Equal("Total: 0.6km", gameOver._totalText.text);
		Assert.Equal(500, PlayerPrefs.GetInt(GameOver._continueDistanceKey));
		Scenes.Press("AchievementsButton");
		Assert.NotNull(Game.Find<AchievementsMenu>());
		Scenes.Run(3);
		Scenes.Tap(new Vector3(Screen.width - 5, Screen.height - 5, 0));
		Scenes.Press("Restart");
		Scenes.Run(0.3f);
		Assert.True(Player.IS_ALIVE);
		Assert.Equal(500, Player.CONTINUE_DISTANCE);
		// The restarted run begins at 500 and gains at most 10 in 0.3 s.
		Assert.InRange(Player.DISTANCE, 500, 510);
		Game.HitByGull();
		Scenes.Run(2);
		Scenes.Press("MenuButton");
		Scenes.Run(0.3f);
		Assert.Equal("menu", Engine.loadedLevel);
	}
}
