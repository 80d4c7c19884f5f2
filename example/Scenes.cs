/*
 * Builds the menu and game scenes entirely in code and supplies the player's input. Register maps
 * level names to builder methods, so LoadLevel("menu") or LoadLevel("game") rebuilds a scene from
 * scratch. Both builders start from Common and then wire component fields directly. Game
 * components find each other through these references or by name and tag, such as "
 * SpriteManager", "MainCamera" and "Player". Prefab turns a configured object into a template for
 * later Instantiate calls. The input helpers set Input fields and then advance the engine, so each
 * one uses one or two frames of STEP.
 */
using System;
using UnityEngine;

// The host's part: the two scenes of Robo Surf built in code from the game's own classes,
// with plain placeholder art (one blank texture, atlas frames that stand for missing art),
// and the input a player gives.
public static class Scenes
{
	/// <summary>
	/// Every frame advance uses this step of one thirtieth of a second, so Run(1) is about 30
	/// frames.
	/// </summary>
	public const float STEP = 1 / 30f;
	/// <summary>
	/// One shared texture and one font fill every texture and font field below.
	/// </summary>
	static Texture _blank = new Texture();
	static Font _font = new Font();

	public static void Register()
	{
		// These names must match the level strings handed to the loaders, "game" and "menu".
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("game", Game);
	}

	public static GameObject Obj(string name, float x, float y, Transform parent = null, string tag = "Untagged")
	{
		// The parent is set before localPosition, so x and y are relative to the parent, or world
		// coordinates when it is null.
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static TextMesh Text(string name, float x, float y, Transform parent, string text = "")
	{
		GameObject go = Obj(name, x, y, parent);
		// A Renderer comes with every text, so texts can be shown or hidden through
		// renderer.enabled, as Program checks on the game-over texts.
		go.AddComponent<Renderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static void Box(GameObject go, float w, float h)
	{
		// The collider is w by h world units and 1 deep.
		go.AddComponent<Collider>().size = new Vector3(w, h, 1);
	}

	static AudioSource Sound(GameObject go, float length)
	{
		AudioSource audio = go.AddComponent<AudioSource>();
		// Each source gets a clip of the given length in seconds.
		audio.clip = new AudioClip(length);
		return audio;
	}

	/// <summary>
	/// The atlas frame is given in pixels, by its lower-left corner and size. T may be any
	/// SimpleSpriteLoader subclass, such as SpriteButton, SelectCharacterOnClick or HurtEffect.
	/// </summary>
	static T Art<T>(GameObject go, int x, int y, int w, int h) where T : SimpleSpriteLoader
	{
		T loader = go.AddComponent<T>();
		loader._frameLowerLeftCorner = new Vector2(x, y);
		loader._frameSize = new Vector2(w, h);
		return loader;
	}

	static T Button<T>(string name, float x, float y, Transform parent = null) where T : Component
	{
		GameObject go = Obj(name, x, y, parent);
		// Every button shares a 128 by 128 frame at (1, 1) and a 1.5 square collider; the caller
		// gets back the added T.
		Art<SpriteButton>(go, 1, 1, 128, 128);
		Box(go, 1.5f, 1.5f);
		return go.AddComponent<T>();
	}

	static T Loader<T>(GameObject go, string level) where T : LoadOnClick
	{
		T load = go.AddComponent<T>();
		// The loader keeps only the level name; clicked waits 0.2 s before loading it.
		load._levelName = level;
		return load;
	}

	static Transform Prefab(GameObject go)
	{
		return Engine.Prefab(go).transform;
	}

	// camera, sprite manager, sine table, achievements with their effect and screen, music: in both scenes
	static Transform Common(out AchievementsMenu achievementsMenu)
	{
		// The "MainCamera" tag lets Camera.main find this camera. At z -10 it sits in front of the
		// z 0 objects.
		GameObject cam = Obj("Main Camera", 0, 0, null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		// The name starts with a space, and LoopedSprite, Player and Program look it up with
		// exactly that string.
		GameObject spriteManager = Obj(" SpriteManager", 0, 0);
		spriteManager.AddComponent<LinkedSpriteManager>();
		Obj("SinusLookup", 0, 0).AddComponent<SinusLookup>();
		GameObject effect = Obj("AchievementGet", 0, 0);
		Sound(effect, 1);
		// The achievement effect lives on its own object with a one-second sound.
		Obj("Achievements", 0, 0).AddComponent<Achievements>()._achievementGetEffect = effect.AddComponent<AchievementGet>();
		GameObject music = Obj("Music", 0, 0);
		Sound(music, 120);
		music.AddComponent<MyUnitySingleton>();
		GameObject screen = Obj("AchievementsMenu", 0, 0);
		achievementsMenu = screen.AddComponent<AchievementsMenu>();
		// The chained assignment gives every texture field the same blank texture.
		achievementsMenu._texture = achievementsMenu._caption = achievementsMenu._trophy = achievementsMenu._new = _blank;
		achievementsMenu._listingBg = achievementsMenu._scroller = achievementsMenu._closeButton = achievementsMenu._gameCenter = _blank;
		achievementsMenu._bigFont = achievementsMenu._smallFont = achievementsMenu._mediumFont = _font;
		achievementsMenu._bgColor = new Color(0.1f, 0.2f, 0.4f);
		achievementsMenu._yellow = new Color(1, 0.9f, 0.2f);
		achievementsMenu._headerColors = new Color[] { Color.white, new Color(0.2f, 0.4f, 0.8f), Color.black };
		achievementsMenu._takenColor = Color.white;
		achievementsMenu._notTakenColor = achievementsMenu._notTakenTrophyColor = new Color(0.5f, 0.5f, 0.5f);
		achievementsMenu._closeAudio = Sound(screen, 0.3f);
		achievementsMenu._spriteManager = spriteManager;
		// The camera transform is returned so each scene can add its own scroll or follow
		// component.
		return cam.transform;
	}

	static WaveMovement Wave(int index, float y, float parallax)
	{
		// Each index shifts the wave phase by 0.25 and the green tint by 0.1; index 3 gives offset
		// 0.75 and colour (0.2, 0.8, 0.9).
		WaveMovement wave = Obj("Wave " + index, 0, y).AddComponent<WaveMovement>();
		wave._waveIndex = index;
		wave._waveOffset = index * 0.25f;
		wave._waveHeight = 0.3f;
		wave._parallaxOffset = parallax;
		wave._tintColor = new Color(0.2f, 0.5f + index * 0.1f, 0.9f);
		return wave;
	}

	static void Menu()
	{
		AchievementsMenu achievementsMenu;
		Transform cam = Common(out achievementsMenu);
		cam.gameObject.AddComponent<ScrollToPosition>()._scrollSpeed = 5;
		Wave(0, -4.5f, 0);
		Art<SimpleSpriteLoader>(Obj("Surfer", -3, -3.8f), 311, 99, 99, 98).gameObject.AddComponent<SinusWave>();
		Art<SimpleSpriteLoader>(Obj("Splash", -3, -4.3f), 578, 252, 100, 108).gameObject.AddComponent<Splash>();
		GameObject logo = Obj("Logo", 0, 3.5f);
		Art<SimpleSpriteLoader>(logo, 1, 1600, 512, 128);
		logo.AddComponent<SinusFloat>()._floatScale = 0.2f;
		Blinker blinker = Text("TapToPlay", 0, -0.8f, null, "Tap to play").gameObject.AddComponent<Blinker>();
		blinker._visibleTime = blinker._invisibleTime = 0.5f;

		// Play carries SetTenWavesOnClick with _setTenWaves left unset and a
		// GenuineCheckLoadOnClick loader. TenWaves sets the flag and uses a plain LoadOnClick;
		// both load "game".
		Loader<GenuineCheckLoadOnClick>(Button<SetTenWavesOnClick>("Play", 0, 0.5f).gameObject, "game");
		SetTenWavesOnClick tenWaves = Button<SetTenWavesOnClick>("TenWaves", 3, 0.5f);
		tenWaves._setTenWaves = true;
		Loader<LoadOnClick>(tenWaves.gameObject, "game");

		// The marker and the name text start at y -10. Each character button receives both of them
		// to update on selection.
		GameObject marker = Obj("Marker", 0, -10);
		Art<SimpleSpriteLoader>(marker, 1, 200, 128, 128);
		TempTextIndicator nameShower = Text("Name", 0, -10, null).gameObject.AddComponent<TempTextIndicator>();
		nameShower._textMesh = nameShower.GetComponent<TextMesh>();
		string[] names = { "Robo", "Blueberry", "Walkie Tonky", "Iji" };
		for (int i = 0; i < names.Length; i++)
		{
			// Buttons sit 1.6 apart from x -6, at -6, -4.4, -2.8 and -1.2. Atlas x steps by 100
			// per index. The index becomes _characterId, matching Player's CHARACTER_ constants,
			// so "Walkie Tonky" is 2.
			GameObject go = Obj(names[i], -6 + i * 1.6f, -2.5f);
			Box(go, 1.5f, 1.5f);
			SelectCharacterOnClick select = Art<SelectCharacterOnClick>(go, 311 + i * 100, 99, 99, 98);
			select._characterId = i;
			select._name = names[i];
			select._marker = marker.transform;
			select._nameShower = nameShower;
		}

		Button<GotoAppstoreOnClick>("AppStore", 6, 3.5f);
		TextMesh rate = Text("RateText", 5, -2, null);
		rate.gameObject.AddComponent<SetRateText>()._textMesh = rate;
		Button<SetNeverAskOnClick>("NeverAsk", 6.5f, -3.5f);
		Button<ShowAchievementsOnClick>("AchievementsButton", -6.5f, 1.5f)._achievementsMenu = achievementsMenu;

		// Twelve copies, each 2 units wide, drift left at 1 unit per second, and LoopedSprite
		// wraps them every 2 units.
		LoopedSprite strip = Obj("Strip", 0, -4.8f).AddComponent<LoopedSprite>();
		strip._frameLowerLeftCorner = new Vector2(1816, 175);
		strip._frameSize = new Vector2(138, 173);
		strip._spriteSize = 2;
		strip._count = 12;
		strip._speed = -1;
		SetMaterialColorFromAchievements colors = Obj("MenuColor", 0, 0).AddComponent<SetMaterialColorFromAchievements>();
		// The toggle steps through these eight colours modulo their count.
		colors._colors = new Color[] { new Color(0.2f, 0.6f, 1), new Color(0.2f, 0.9f, 0.5f), new Color(1, 0.8f, 0.2f),
			new Color(1, 0.5f, 0.2f), new Color(1, 0.3f, 0.5f), new Color(0.7f, 0.3f, 1), new Color(1, 1, 1), new Color(0.1f, 0.1f, 0.1f) };
		colors._loopedSprite = strip;
		colors._toggleButton = Button<OptionsColorToggle>("ColorToggle", -6.5f, 3.5f);
		// The chosen index is saved in PlayerPrefs under this key, so it survives reloads.
		colors._toggleButton._key = "menuColor";
		colors._toggleButton._colorSetter = colors;

		GameObject credits = Obj("Credits", 0, 0);
		// The credits text scrolls in y at speed 2 inside an object set for page 1.
		credits.AddComponent<SetPositionAtPage>()._page = 1;
		Text("CreditsText", 0, 0, credits.transform, "Robo Surf").gameObject.AddComponent<ScrollToPositionY>()._scrollSpeed = 2;
	}

	static Transform Hazard(string name, float boxW, float boxH)
	{
		GameObject go = Obj(name, 0, 0);
		// The Hazardous component is what the bot's hazard scan looks for.
		go.AddComponent<Hazardous>();
		Box(go, boxW, boxH);
		return Prefab(go);
	}

	static Transform Boss<T>(string name, GameObject dieSound, float boxW, float boxH) where T : MonoBehaviour
	{
		Transform boss = Hazard(name, boxW, boxH);
		boss.gameObject.AddComponent<T>();
		// Every boss shares the same die-sound object and gets its own half-second sound.
		boss.gameObject.AddComponent<Boss>()._dieSound = dieSound;
		Sound(boss.gameObject, 0.5f);
		return boss;
	}

	static Transform Creator(string name, float interval, int spawns, params Transform[] bosses)
	{
		BossCreator creator = Obj(name, 0, 0).AddComponent<BossCreator>();
		creator._interval = interval;
		// The first spawn comes one second earlier than the interval; 12 gives a start-up of 11.
		creator._startUp = interval - 1;
		creator._spawns = spawns;
		creator._bossPrefab = bosses;
		return Prefab(creator.gameObject);
	}

	static Transform Gull(bool bat)
	{
		Transform gull = Hazard(bat ? "Bat" : "Gull", 1.6f, 1);
		// Bat and gull share a 1.6 by 1 box and the "Respawn" tag. The 0.1 ScoreObject turbo is
		// credited when one is destroyed during turbo.
		gull.gameObject.tag = "Respawn";
		gull.gameObject.AddComponent<Gull>()._bat = bat;
		gull.gameObject.AddComponent<ScoreObject>()._turbo = 0.1f;
		return gull;
	}

	static void Game()
	{
		AchievementsMenu achievementsMenu;
		Transform cam = Common(out achievementsMenu);
		// Waves are built back to front. Index 3 sits at y -4.5 with no parallax, and index 0 at
		// -3.3 with 0.3.
		for (int i = 3; i >= 0; i--)
			Wave(i, -3.3f - i * 0.4f, 0.1f * (3 - i));

		// The surfer's y of -3 becomes Player's water line in Awake.
		GameObject surfer = Obj("Surfer", 0, -3, null, "Player");
		Box(surfer, 1, 1);
		// This child carries the "Close Shave" tag and a 2.6 box, larger than the surfer's 1 by 1
		// box.
		Box(Obj("Close Shave", 0, 0, surfer.transform, "Close Shave"), 2.6f, 2.6f);
		FollowX follow = cam.gameObject.AddComponent<FollowX>();
		follow._target = surfer.transform;
		// The camera tracks the surfer's x with an offset of 5.
		follow._offset = 5;

		GameObject hud = Obj("HUD", 0, 0, cam);
		// Parented to the camera at local z 10, the HUD moves with the view.
		hud.transform.localPosition = new Vector3(0, 0, 10);
		hud.AddComponent<FollowCamera>();
		BarGui bar = Obj("Bar", -7.5f, 4.3f, hud.transform).AddComponent<BarGui>();
		bar._barFrame = bar._barImage = _blank;
		// Program reads this transform's x scale as the turbo gauge.
		bar._barTransform = Obj("BarImage", 0, 0, bar.transform).transform;
		bar._borderTransform = Obj("BarBorder", 1.6f, 0, bar.transform).transform;
		bar._colors = new Color[] { new Color(1, 0.6f, 0), new Color(1, 0.2f, 0), new Color(1, 1, 0.3f) };
		bar._turboActiveSound = Sound(bar.gameObject, 0.5f);
		bar._swipeText = Text("SwipeText", 2, -1, bar.transform, "Swipe!");
		bar._hudFire = Obj("HUDFire", 1.6f, 0, bar.transform).AddComponent<HUDFire>();
		ScoreHUD score = hud.AddComponent<ScoreHUD>();
		score._scoreText = Text("Score", 6.5f, 4.3f, hud.transform, "0m");
		score._totalText = Text("Total", 6.5f, 3.6f, hud.transform);
		TurboDistanceCounter turboCounter = Text("TurboDistance", 0, 3, hud.transform).gameObject.AddComponent<TurboDistanceCounter>();
		turboCounter._textMesh = turboCounter.GetComponent<TextMesh>();
		// The counters start inactive; Player calls their show methods when needed.
		turboCounter.gameObject.active = false;
		TurboLostEffect turboLost = Text("TurboLost", 0, 2, hud.transform, "Turbo lost!").gameObject.AddComponent<TurboLostEffect>();
		turboLost._textMesh = turboLost.GetComponent<TextMesh>();
		turboLost.gameObject.active = false;
		ChallengeCounter challenge = Text("InARow", 0, 0, hud.transform).gameObject.AddComponent<ChallengeCounter>();
		challenge._textMesh = challenge.GetComponent<TextMesh>();
		challenge._moveSpeed = 2;
		challenge._rotSpeed = 30;
		challenge._showTime = 1;
		challenge.gameObject.active = false;
		BossCounter bossCounter = Obj("BossCounter", 0, 4.3f, hud.transform).AddComponent<BossCounter>();
		// This text is shared: GameOver holds its object, and Player shows it only in ten-waves
		// mode.
		TextMesh tenWaves = Text("TenWavesCounter", 0, 4.3f, hud.transform);

		GameOver gameOver = Obj("GameOver", 0, 0, hud.transform).AddComponent<GameOver>();
		Sound(gameOver.gameObject, 1);
		Transform panel = gameOver.transform;
		gameOver._numbersText = Text("Numbers", -4, -1, panel);
		gameOver._personalBestText = Text("PersonalBest", -4, -2, panel);
		gameOver._continueText = Text("Continue", -4, -3, panel);
		gameOver._menuText = Text("MenuText", 0, 0, panel, "Menu");
		gameOver._youSurfedText = Text("YouSurfed", -4, 0, panel, "You surfed");
		gameOver._newRecordText = Text("NewRecord", -4, 0, panel, "New record!");
		gameOver._totalText = Text("GameOverTotal", -4, -4, panel);
		gameOver._tenWavesCounter = tenWaves.gameObject;
		gameOver._wipeout = Obj("Wipeout", -8, 1, panel).transform;
		gameOver._backdrop = Obj("Backdrop", -12, 0, panel).transform;
		// Restart reloads "game" and the menu button loads "menu"; both carry the "Button" tag.
		GameObject restart = Obj("Restart", -4, -3, panel, "Button");
		Box(restart, 4, 1);
		Loader<LoadOnClick>(restart, "game");
		GameObject menu = Obj("MenuButton", 0, 0, panel, "Button");
		Box(menu, 2, 1);
		Loader<LoadOnClick>(menu, "menu");
		gameOver._menuButton = menu.transform;
		GameObject achievementsButton = Obj("AchievementsButton", 0, 0, panel, "Button");
		Box(achievementsButton, 1.5f, 1.5f);
		achievementsButton.AddComponent<ShowAchievementsOnClick>()._achievementsMenu = achievementsMenu;
		gameOver._achievementButton = achievementsButton.transform;
		gameOver._achievementIconObject = Obj("AchievementIcon", 0, 0, achievementsButton.transform);
		gameOver._normalModeColor = new Color(0.1f, 0.3f, 0.6f);
		gameOver._tenWavesColor = new Color(0.6f, 0.2f, 0.4f);

		GameObject pause = Obj("Pause", 0, 0, hud.transform);
		// The pause object has a hidden renderer and also returns to the menu on back.
		pause.AddComponent<Renderer>().enabled = false;
		pause.AddComponent<GoToMenuOnBack>();
		Pause pauser = pause.AddComponent<Pause>();
		pauser._screenHasPauseButton = true;
		pauser._exitButton = Obj("Exit", 0, 0, hud.transform, "Button");
		Box(pauser._exitButton, 3, 1);
		Loader<LoadOnClick>(pauser._exitButton, "menu");

		// One sound, sprite, spring and shrink object serves as the die effect for every boss.
		GameObject dieSound = Obj("BossDies", 0, 0);
		Sound(dieSound, 1);
		Art<SimpleSpriteLoader>(dieSound, 771, 244, 105, 105);
		dieSound.AddComponent<TemporarySound>();
		dieSound.AddComponent<Spring>();
		dieSound.AddComponent<ShrinkToDestroy>()._shrinkRate = 1;
		Prefab(dieSound);
		Transform shark = Boss<Piranha>("Spring Shark", dieSound, 2, 1.6f);
		Transform blowfish = Boss<Blowfish>("Blowfish", dieSound, 2.2f, 2);
		Transform homing = Boss<Homing>("Homing Hermit", dieSound, 2.4f, 1.6f);
		Transform octo = Boss<OctoHeli>("Octoheli", dieSound, 4, 2.5f);
		Transform projectile = Hazard("Projectile", 0.8f, 0.8f);
		projectile.gameObject.AddComponent<OctoHeliProjectile>();
		// The octoheli's projectile is itself a hazard prefab, so it can hurt the player.
		octo.GetComponent<OctoHeli>()._projectile = projectile;

		Transform barrel = Prefab(Obj("Barrel", 0, 0));
		Box(barrel.gameObject, 1, 1.5f);
		// Each barrel adds 0.25 turbo, so four barrels fill an empty gauge, which is capped at 1.
		barrel.gameObject.AddComponent<ScoreObject>()._turbo = 0.25f;
		Bonus bonus = barrel.gameObject.AddComponent<Bonus>();
		bonus._glowObject = Obj("Glow", 0, 0, barrel).transform;
		bonus._barrelObject = Obj("Barrel Sprite", 0, 0, barrel).transform;

		// As a HUD child at (9.5, 4.5), the spawner travels with the camera.
		Spawner spawner = Obj("Spawner", 9.5f, 4.5f, hud.transform).AddComponent<Spawner>();
		spawner._birdToSpawn = Gull(false);
		spawner._batToSpawn = Gull(true);
		spawner._bonusToSpawn = barrel;
		spawner._bossCounter = bossCounter;
		// There are six entries. Index 4 is where _bossCombinationsStartIndex points, at the first
		// creator that mixes two boss kinds.
		spawner._bosses = new Transform[] { shark, Creator("Blowfish Bros", 12, 3, blowfish), Creator("Homing Hermits", 20, 3, homing), octo,
			Creator("Shark and Octoheli", 30, 2, shark, octo), Creator("Blowfish and Hermits", 15, 4, blowfish, homing) };
		spawner._bossCombinationsStartIndex = 4;

		BackgroundHandler background = Obj("Background", 0, 0).AddComponent<BackgroundHandler>();
		// There are eight sky colours, with dusk at index 4 and dawn at 6. Areas change every 500
		// distance units, with a 50 transition and 2 areas.
		background._bgColors = new Color[] { new Color(0.5f, 0.8f, 1), new Color(0.4f, 0.7f, 1), new Color(1, 0.7f, 0.4f), new Color(0.8f, 0.4f, 0.4f),
			new Color(0.3f, 0.2f, 0.4f), new Color(0.05f, 0.05f, 0.2f), new Color(0.3f, 0.3f, 0.5f), new Color(0.9f, 0.6f, 0.6f) };
		background._duskIndex = 4;
		background._dawnIndex = 6;
		background._spawner = spawner.transform;
		background._distanceBetweenAreas = 500;
		background._areaTransitionTime = 50;
		background._numberOfAreas = 2;
		BackgroundObjectRandomizer island = Obj("Island", 0, 0).AddComponent<BackgroundObjectRandomizer>();
		island._spriteCorners = new Vector2[] { new Vector2(1, 900), new Vector2(300, 900) };
		island._spriteFrameSizes = new Vector2[] { new Vector2(280, 140), new Vector2(200, 160) };
		island._spritesForEachIndex = new Vector2[] { new Vector2(0, 0), new Vector2(1, 1) };
		island._colors = new Color[] { new Color(0.3f, 0.6f, 0.3f), new Color(0.6f, 0.5f, 0.3f) };
		island._colorsForEachIndex = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1) };
		island._modScalesForEachIndex = new float[] { 0.5f, 1 };
		island._yPositionsForEachIndex = new float[] { -2.5f, -2.2f };
		island._randRotationsForEachIndex = new float[] { 5, 10 };
		island._randFlipForEachIndex = new bool[] { true, false };
		island._parallaxOffset = 0.5f;
		island._depth = 3;
		Transform islandPrefab = Prefab(island.gameObject);
		// The same island prefab fills all three background slots.
		background._bgObjects = new Transform[] { islandPrefab, islandPrefab, islandPrefab };
		for (int i = 0; i < 4; i++)
		{
			// Clouds sit at x 0, 5, 10 and 15, and the odd ones are 0.8 higher and small.
			Cloud cloud = Obj("Cloud " + i, i * 5, 3 + i % 2 * 0.8f).AddComponent<Cloud>();
			cloud._smallOne = i % 2 == 1;
		}

		// Player comes last, so every object its fields point to already exists when it is added.
		Player player = surfer.AddComponent<Player>();
		player._barGui = bar;
		player._turboDistanceCounter = turboCounter;
		player._turboLostEffect = turboLost;
		player._challengeCounter = challenge;
		player._tenWavesCounter = tenWaves;
		GameObject turboGet = Obj("TurboGet", 0, 0);
		turboGet.AddComponent<TurboGet>();
		player._turboGetPrefab = Prefab(turboGet);
		GameObject smoke = Obj("Smoke", 0, 0);
		smoke.AddComponent<Smoke>();
		player._smokePrefab = Prefab(smoke);
		HurtEffect hurt = Art<HurtEffect>(Obj("HurtEffect", 0, 0), 771, 244, 105, 105);
		hurt._timeScale = 2;
		player._hurtEffectPrefab = Prefab(hurt.gameObject);
		GameObject dies = Obj("PlayerDies", 0, 0);
		dies.AddComponent<PlayerDies>();
		player._playerDiesPrefab = Prefab(dies);
		dies.AddComponent<FlyingObject>();

		// Copies of the hurt effect and the turbo-get effect are instantiated ahead of use.
		Obj("PreInstantiator", 0, 0).AddComponent<PreInstantiator>()._instanceThese = new GameObject[] { hurt.gameObject, turboGet };
	}

	// input, as a player gives it
	public static Vector3 ScreenPoint(Vector3 world)
	{
		Camera cam = Camera.main;
		// The visible height is twice orthographicSize, and the width follows the screen's aspect
		// ratio.
		float h = cam.orthographicSize * 2, w = h * Screen.width / Screen.height;
		Vector3 c = cam.transform.position;
		// A world point at the camera centre maps to (Screen.width / 2, Screen.height / 2). One
		// half-width to the right maps to Screen.width.
		return new Vector3(((world.x - c.x) / w + 0.5f) * Screen.width, ((world.y - c.y) / h + 0.5f) * Screen.height, 0);
	}

	public static void Run(float seconds)
	{
		// Time is summed as a float, so the frame count can differ by one from seconds / STEP.
		for (float t = 0; t < seconds; t += STEP)
			Engine.Frame(STEP);
	}

	public static void Tap(Vector3 screenPoint)
	{
		Input.mousePosition = screenPoint;
		// The button is held for one frame and released the next, so the press and the release
		// each fall in a frame of their own.
		Input.mouseHeld = true;
		Engine.Frame(STEP);
		Input.mouseHeld = false;
		Engine.Frame(STEP);
	}

	public static void Press(string objectName)
	{
		// The object is found by its exact name, and the tap lands on its centre as seen by the
		// main camera.
		Tap(ScreenPoint(GameObject.Find(objectName).transform.position));
	}

	public static void Swipe()
	{
		// A single touch moves 40 pixels right in one frame, past the threshold of 10 that Player
		// checks before starting turbo.
		Input.touches = new Touch[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(40, 0) } };
		Engine.Frame(STEP);
	}
}
