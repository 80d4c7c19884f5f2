/*
 * Drives the main menu with Scenes.Press and Scenes.Tap and checks what each button leaves behind.
 * That covers the chosen character, the game mode and loaded level, PlayerPrefs flags, the menu
 * colour and the achievements screen. Several tests change state and then reload the menu to see
 * what the menu restores on its own. The last test changes the screen size and sets it back in a
 * finally block, because later tests expect 800 by 480.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PressingACharacterSelectsAndKeepsIt()
	{
		Game.Load("menu");
		Scenes.Press("Iji");
		Assert.Equal(Player.CHARACTER_IJI, Player.PLAYER_CHARACTER);
		Assert.Equal(GameObject.Find("Iji").transform.position, GameObject.Find("Marker").transform.position);
		TextMesh name = GameObject.Find("Name").GetComponent<TextMesh>();
		Assert.True(name.text == "Iji" && name.renderer.enabled);
		// Clearing the static field before the reload shows that the menu restores the chosen
		// character itself when it loads.
		Player.PLAYER_CHARACTER = 0;
		Application.LoadLevel("menu");
		Scenes.Run(0.1f);
		Assert.Equal(Player.CHARACTER_IJI, Player.PLAYER_CHARACTER);
	}

	[Fact]
	public void TheTenWavesAndPlayButtonsSetTheModeAndLoadTheGame()
	{
		Game.Load("menu");
		Scenes.Press("TenWaves");
		Assert.True(Player.TEN_WAVES_MODE);
		// 0.3 s of running gives the button time to load the game level.
		Scenes.Run(0.3f);
		Assert.Equal("game", Engine.loadedLevel);
		Application.LoadLevel("menu");
		Scenes.Run(0.1f);
		Scenes.Press("Play");
		Assert.False(Player.TEN_WAVES_MODE);
		Scenes.Run(0.3f);
		Assert.Equal("game", Engine.loadedLevel);
	}

	[Fact]
	public void TheRateAndAppStoreButtons()
	{
		Game.Load("menu");
		Assert.Contains("rating", GameObject.Find("RateText").GetComponent<TextMesh>().text);
		Scenes.Press("NeverAsk");
		Assert.Equal(1, PlayerPrefs.GetInt(SetNeverAskOnClick.NO_ASK_TO_RATE));
		Scenes.Press("AppStore");
		Assert.Equal("https://market.android.com/details?id=se.zenvidor.robosurf", Application.lastURL);
	}

	[Fact]
	public void TheMenuColourFollowsTheAchievementsAndThenTheToggle()
	{
		Game.Load("menu");
		// With the first ten achievements taken, the reloaded menu is expected to use colour index
		// 2.
		for (int i = 0; i < 10; i++)
			Achievements.postAchievement(i);
		Application.LoadLevel("menu");
		Scenes.Run(0.1f);
		SetMaterialColorFromAchievements colors = Game.Find<SetMaterialColorFromAchievements>();
		Assert.Equal(colors._colors[2], StripColor());
		// While only ten are taken, the toggle still leaves index 2.
		Scenes.Press("ColorToggle");
		Assert.Equal(colors._colors[2], StripColor());
		for (int i = 10; i < 30; i++)
			Achievements.postAchievement(i);
		Application.LoadLevel("menu");
		Scenes.Run(0.1f);
		// After the reload the colour stays at index 2 even though thirty are now taken; only the
		// toggle moves it on.
		Assert.Equal(colors._colors[2], StripColor());
		Scenes.Press("ColorToggle");
		// With thirty taken, the toggle moves to index 3 and also stores 3 under menuColor.
		Assert.Equal(colors._colors[3], StripColor());
		Assert.Equal(3, PlayerPrefs.GetInt("menuColor"));
	}

	static Color StripColor()
	{
		// Takes the last sprite in the shared manager whose owner is named Strip.
		return Game.Manager.sprites.Last(s => s.client.name == "Strip").color;
	}

	[Fact]
	public void TheAchievementsScreenListsThemAndCloses()
	{
		Game.Load("menu");
		Achievements.postAchievement(Achievements.Ach_SURF1);
		Scenes.Run(0.1f);
		Scenes.Press("AchievementsButton");
		Scenes.Run(3);
		Assert.NotNull(Game.Find<AchievementsMenu>());
		Assert.Contains("BABY STEPS", GUI.labels);
		Assert.Contains("1/35", GUI.labels);
		// A tap near the top-right corner closes the screen, and closing it clears the
		// new-achievement flags.
		Scenes.Tap(new Vector3(Screen.width - 5, Screen.height - 5, 0));
		Assert.Null(Game.Find<AchievementsMenu>());
		Assert.False(Achievements.hasNew());
	}

	[Fact]
	public void OnANarrowScreenADragScrollsTheAchievementsSideways()
	{
		// A 400-pixel width is narrow enough for the list to scroll sideways.
		Screen.SetResolution(400, 480, true);
		try
		{
			Game.Load("menu");
			Scenes.Press("AchievementsButton");
			Scenes.Run(3);
			float x = GUI.labelPositions[GUI.labels.IndexOf("BABY STEPS")].x;
			Scenes.Swipe();
			// One swipe is expected to move the label exactly 40 pixels to the left.
			Assert.Equal(x - 40, GUI.labelPositions[GUI.labels.IndexOf("BABY STEPS")].x);
		}
		finally
		{
			Screen.SetResolution(800, 480, true);
		}
	}
}
