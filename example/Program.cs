/*
 * Plays one scripted session from start to finish with a fixed random seed, so the same input
 * gives the same run. It registers the scenes built in code, taps through the menu and then steps
 * the game scene with a simple bot. The bot scans the live sprite list for hazards and reads the
 * static Player flags to choose each step. Each loop step is a swipe, a tap, which runs two
 * frames, or one plain frame. A Reporter added after loading prints boss and achievement events,
 * and the exit code tells whether the engine counted any exceptions.
 */
using System;
using System.Linq;
using UnityEngine;

// Starts Robo Surf on the engine stand-in: the menu, a character, play, then a run
// played with taps and swipes until it ends. The same input gives the same run.
public static class Program
{
	// jump a hazard low ahead, unless another waits higher up
	static bool JumpNow(SpriteManager manager)
	{
		// Jumps when a hazard sits 0.5 to 2.5 ahead below y -1, unless another sits 1 to 5 ahead
		// above -1; a gull 1.5 ahead at y -2 with nothing above gives true.
		return Hazard(manager, 0.5f, 2.5f, -9, -1) && !Hazard(manager, 1, 5, -1, 9);
	}

	static bool Hazard(SpriteManager manager, float fromX, float toX, float fromY, float toY)
	{
		// Skips null or inactive clients. X is measured from Player.PLAYER_X and y is absolute
		// world height, with every bound exclusive.
		return manager.sprites.Select(s => s.client).Any(c => c && c.active && c.GetComponent<Hazardous>()
			&& c.transform.position.x - Player.PLAYER_X > fromX && c.transform.position.x - Player.PLAYER_X < toX
			&& c.transform.position.y > fromY && c.transform.position.y < toY);
	}

	public static int Main()
	{
		Scenes.Register();
		// The seed is set before the first scene loads, so every spawn afterwards repeats from run
		// to run.
		UnityEngine.Random.seed = 1;
		Application.LoadLevel("menu");
		Scenes.Run(1);
		Scenes.Press("Walkie Tonky");
		Console.WriteLine("menu: character " + GameObject.Find("Name").GetComponent<TextMesh>().text);
		Scenes.Press("Play");
		// Half a second covers the 0.2 s wait in LoadOnClick before "game" loads.
		Scenes.Run(0.5f);
		Console.WriteLine("level: " + Engine.loadedLevel);

		SpriteManager manager = (SpriteManager)GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager");
		BarGui bar = (BarGui)UnityEngine.Object.FindObjectOfType(typeof(BarGui));
		ScoreHUD hud = (ScoreHUD)UnityEngine.Object.FindObjectOfType(typeof(ScoreHUD));
		// It is added only after the game scene runs, so its Start snapshots the achievements
		// already earned.
		Scenes.Obj("Reporter", 0, 0).AddComponent<Reporter>();
		// The loop is capped at 60 / STEP = 1800 steps and stops early once the player dies.
		for (int frame = 0; Player.IS_ALIVE && frame < 60 / Scenes.STEP; frame++)
		{
			// A full gauge, with bar x scale at 1 or more, outside turbo makes the bot swipe to
			// start turbo.
			if (bar._barTransform.localScale.x >= 1 && !Player.IS_TURBO)
			{
				Scenes.Swipe();
				Console.WriteLine("swipe: turbo");
			}
			else if (JumpNow(manager))
				Scenes.Tap(new Vector3(400, 200, 0));
			else
				Engine.Frame(Scenes.STEP);
			if (frame % 150 == 0)
				Console.WriteLine(hud._scoreText.text + "  total " + hud._totalText.text + "  turbo gauge " + bar._barTransform.localScale.x.ToString("F2"));
		}
		// These frames let the game-over screen fill its texts before they are read.
		Scenes.Run(2.5f);
		GameOver gameOver = (GameOver)UnityEngine.Object.FindObjectOfType(typeof(GameOver));
		Console.WriteLine("game over: " + gameOver._numbersText.text + (gameOver._newRecordText.renderer.enabled ? ", new record!" : "")
			+ "  best " + gameOver._personalBestText.text + "  " + gameOver._continueText.text
			+ (gameOver._totalText.renderer.enabled ? "  " + gameOver._totalText.text : ""));
		return Engine.exceptions == 0 ? 0 : 1;
	}
}

// prints boss battles and achievements as they come
public class Reporter : MonoBehaviour
{
	/// <summary>
	/// The array is sized once from the achievement count; Start records which ones are already
	/// taken so Update prints only new ones.
	/// </summary>
	bool[] _taken = new bool[Achievements.getNumberOfAchievements()];

	public virtual void Start ()
	{
		// Messenger turns MessageBoss into a call to _Boss on this listener.
		Messenger.instance.Listen("boss", this);
		for (int i = 0; i < _taken.Length; i++)
			_taken[i] = Achievements.getAchievementStatus(i);
	}

	public virtual void _Boss (MessageBoss message)
	{
		Console.WriteLine((message._on ? "boss battle at " : "boss battle over at ") + (int)Player.DISTANCE + "m");
	}

	public virtual void Update ()
	{
		// The assignment inside the condition stores the new status, so each achievement is
		// printed once.
		for (int i = 0; i < _taken.Length; i++)
			if (!_taken[i] && (_taken[i] = Achievements.getAchievementStatus(i)))
				Console.WriteLine("achievement: " + Achievements.getAchievement(i)._title);
	}
}
