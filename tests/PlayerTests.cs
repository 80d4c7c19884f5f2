/*
 * Plays the game scene through whole runs: distance and HUD, gull hits with an empty or partly
 * filled gauge, barrels and turbo, a shark boss fight and the ten-waves mode. Tests mostly jump
 * ahead by writing Player.DISTANCE directly and then run frames so the spawner and background
 * react. TurboEnds, at the end, is a listener component that registers with the Messenger and
 * counts the turbo-end messages it receives.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void ARunMovesTheWorldAndTheHud()
	{
		Game.Load("game");
		Scenes.Run(7);
		Assert.True(Player.DISTANCE > 50);
		ScoreHUD hud = Game.Find<ScoreHUD>();
		// The score text is the whole-metre part of the distance followed by m.
		Assert.Equal((int)Player.DISTANCE + "m", hud._scoreText.text);
		Assert.Equal("0.0km", hud._totalText.text);
		Assert.NotNull(Game.Find<Gull>());
		Assert.True(Camera.main.transform.position.x > Player.PLAYER_X);
	}

	[Fact]
	public void AGullHitWithAnEmptyGaugeEndsTheRun()
	{
		Game.Load("game");
		Scenes.Run(1);
		int score = (int)Player.DISTANCE;
		Game.HitByGull();
		Assert.False(Player.IS_ALIVE);
		Engine.Frame(Scenes.STEP);
		// After the crash, two sprites belong to PlayerDies objects; StartTests tells them apart
		// by the board field.
		Assert.Equal(2, Game.Manager.sprites.Count(s => s.client.GetComponent<PlayerDies>()));
		GameOver gameOver = Game.Find<GameOver>();
		Assert.False(gameOver._numbersText.gameObject.active);
		// The numbers stay hidden right after death; 1.2 s is enough for them to appear.
		Scenes.Run(1.2f);
		Assert.True(gameOver._numbersText.gameObject.active);
		Assert.Equal(score + "m", gameOver._numbersText.text);
		// PlayerPrefs were wiped by Load, so this score is a new best and the record text shows.
		Assert.Equal(score, PlayerPrefs.GetInt(GameOver._bestKey));
		Assert.True(gameOver._newRecordText.renderer.enabled);
		Assert.Equal("Restart", gameOver._continueText.text);
	}

	[Fact]
	public void BarrelsFillTheGaugeAndTurboSmashesGulls()
	{
		Game.Load("game");
		Game.CollectBarrel();
		// One barrel is a quarter of the gauge, compared to 3 decimal places.
		Assert.Equal(0.25f, Game.Gauge, 3);
		Assert.Equal(1, Player.BARRELS_COLLECTED_IN_A_ROW);
		Assert.Equal("1", Game.Find<ChallengeCounter>()._textMesh.text);
		Game.StartTurbo();
		Assert.True(Player.IS_TURBO);
		Gull gull = Game.HitByGull();
		Assert.True(Player.IS_ALIVE);
		Assert.False(gull.gameObject.active);
		Assert.Equal(1, PlayerPrefs.GetInt("birdsDefeated"));
		TurboEnds ends = Scenes.Obj("Listener", 0, 0).AddComponent<TurboEnds>();
		// The loop is capped at 1000 frames, so a turbo that never ends fails the assert instead
		// of hanging.
		for (int frame = 0; Player.IS_TURBO && frame < 1000; frame++)
			Engine.Frame(Scenes.STEP);
		Assert.False(Player.IS_TURBO);
		// Exactly one turbo-end message reaches the listener.
		Assert.Equal(1, ends._count);
		Assert.Equal(0, Game.Gauge);
	}

	[Fact]
	public void AHitWithSomeGaugeLosesItAndTheRunGoesOn()
	{
		Game.Load("game");
		Game.CollectBarrel();
		Game.HitByGull();
		Assert.True(Player.IS_ALIVE);
		Assert.Equal(0, Game.Gauge);
		Assert.NotNull(Game.Find<TurboLostEffect>());
		Assert.NotNull(Game.Find<HurtEffect>());
		float distance = Player.DISTANCE;
		Scenes.Run(0.5f);
		Assert.True(Player.DISTANCE > distance);
	}

	[Fact]
	public void SpringSharkHitInTurboEndsTheBattle()
	{
		Game.Load("game");
		// Starting at 399 m, the sky must already have left its first colour and a shark must be
		// present within about 1.7 s.
		Player.DISTANCE = 399;
		Scenes.Run(0.2f);
		Assert.True(Camera.main.backgroundColor != Game.Find<BackgroundHandler>()._bgColors[0]);
		Scenes.Run(1.5f);
		Piranha shark = Game.Find<Piranha>();
		Assert.NotNull(shark);
		Game.StartTurbo();
		// Moving the shark onto the surfer during turbo counts as a hit, which earns both shark
		// achievements.
		shark.transform.position = Game.Surfer.position;
		Engine.Frame(Scenes.STEP);
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_SHARK));
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_QUICKDRAW_SHARK));
		Scenes.Run(1);
		Assert.Equal(0, Game.Find<BossCounter>().transform.localScale.x);
		Assert.Null(Game.Find<Piranha>());
	}

	[Fact]
	public void TenWavesEndAtTheTenthLandingWithTheirOwnBest()
	{
		Game.Load("game", true);
		// In ten-waves mode each background colour spans 40.
		Assert.Equal(40, Game.Find<BackgroundHandler>()._distanceForEachColor);
		Player.DISTANCE = 450;
		Scenes.Run(1.5f);
		Assert.Null(Game.Find<Piranha>());
		// The spawner is switched off so that only the wave landings decide how the run ends.
		Game.Find<Spawner>().enabled = false;
		Assert.Equal("10", GameObject.Find("TenWavesCounter").GetComponent<TextMesh>().text);
		// Taps at one fixed point repeat, capped at 1000, until the tenth landing ends the run and
		// the counter reaches 0.
		for (int frame = 0; Player.IS_ALIVE && frame < 1000; frame++)
			Scenes.Tap(new Vector3(400, 200, 0));
		Assert.False(Player.IS_ALIVE);
		Assert.Equal("0", GameObject.Find("TenWavesCounter").GetComponent<TextMesh>().text);
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_MINIMAL));
		Scenes.Run(1.2f);
		Assert.Equal((int)Player.DISTANCE, PlayerPrefs.GetInt(GameOver._tenWavesBestKey));
		// The distance is saved only under the ten-waves best; the normal best stays 0.
		Assert.Equal(0, PlayerPrefs.GetInt(GameOver._bestKey));
	}
}

public class TurboEnds : MonoBehaviour
{
	public int _count;

	public virtual void Start ()
	{
		// Registers under player so that _TurboEnd receives each MessageTurboEnd.
		Messenger.instance.Listen("player", this);
	}

	public virtual void _TurboEnd (MessageTurboEnd message)
	{
		_count++;
	}
}
