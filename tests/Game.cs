/*
 * Shared helpers that reset the static game state, load a scene and play a few gameplay steps for
 * every test class. Each test calls Load first, which wipes PlayerPrefs and resets the Player
 * statics, pause, time scale, held mouse and random seed. Load then registers the scenes, loads
 * one and runs a frame. The other helpers find objects by name or type, so they need the matching
 * scene loaded. Parallel runs are off because all this state is static.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// loads the example's scenes afresh and plays the parts of a run that the tests need
public static class Game
{
	public static void Load(string level, bool tenWaves = false)
	{
		PlayerPrefs.DeleteAll();
		Player.TEN_WAVES_MODE = tenWaves;
		Player.CONTINUE_DISTANCE = 0;
		Player.PLAYER_CHARACTER = 0;
		Pause._paused = false;
		Time.timeScale = 1;
		Input.mouseHeld = false;
		// A fixed seed keeps spawns the same from run to run.
		UnityEngine.Random.seed = 1;
		Scenes.Register();
		Application.LoadLevel(level);
		Engine.Frame(Scenes.STEP);
	}

	public static T Find<T>() where T : Component
	{
		return (T)Object.FindObjectOfType(typeof(T));
	}

	public static SpriteManager Manager { get { return (SpriteManager)GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager"); } }

	public static Transform Surfer { get { return GameObject.Find("Surfer").transform; } }

	public static float Gauge { get { return Find<BarGui>()._barTransform.localScale.x; } }

	// the spawner's next gull, put where the surfer is
	public static Gull HitByGull()
	{
		Find<Spawner>().activateGull(0, false);
		Gull gull = Find<Gull>();
		gull.transform.position = Surfer.position;
		Engine.Frame(Scenes.STEP);
		return gull;
	}

	public static void CollectBarrel()
	{
		Find<Spawner>().spawnBonus();
		Find<Bonus>().transform.position = Surfer.position;
		Engine.Frame(Scenes.STEP);
	}

	public static void StartTurbo()
	{
		// Each barrel fills a quarter of the gauge, as PlayerTests checks, so four fill it before
		// the swipe starts turbo.
		for (int i = 0; i < 4; i++)
			CollectBarrel();
		Scenes.Swipe();
	}
}
