/*
 * Runs the surfer. Each frame it advances the distance at normal or turbo speed and handles
 * tap-to-jump physics between the water line and the screen top. It also charges and drains the
 * turbo gauge and posts score messages and achievements. Its state is published through static
 * fields that other code reads, and Awake resets them so a reloaded scene starts fresh. Collisions
 * come in through onBonusEnter and onHazardousEnter, while close shaves arrive as messages and are
 * credited after a delay. endRun adds to the lifetime distance and broadcasts the final score.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour {
	
	public static float PLAYER_X;
	public static float PLAYER_Y;
	public static float PLAYER_DELTA_X;
	/// <summary>
	/// Update zeroes both deltas first, so they stay 0 on dead or paused frames.
	/// </summary>
	public static float REAL_DELTA_X;
	
	public static float DISTANCE;
	/// <summary>
	/// A run starts counting from this distance, and the score counts only the distance beyond it.
	/// </summary>
	public static int CONTINUE_DISTANCE;
	
	public static bool IS_ALIVE;
	public static bool IS_TURBO;
	public static bool PAUSABLE;
	public static bool TEN_WAVES_MODE;
	
	public static int PLAYER_CHARACTER;
	/// <summary>
	/// These ids follow the menu's character order, 0 to 3.
	/// </summary>
	public static int CHARACTER_STANDARD = 0;
	public static int CHARACTER_BLUEBERRY = 1;
	public static int CHARACTER_WALKIETONKY = 2;
	public static int CHARACTER_IJI = 3;
	
	public static int BARRELS_COLLECTED_IN_A_ROW;
	
	public static Vector2[] BIRDIE_ANIMATION;
	public static Vector2[] BIG_BIRDIE_ANIMATION;
	public static Vector2[] BAT_ANIMATION;
	
	/// <summary>
	/// There is one flag per boss kind, so setClearBoss needs an index from 0 to 3.
	/// </summary>
	private static bool[] _clearedBosses = new bool[4];
	
	private static string _totalDistanceKey = "totalDistance";
	private static string _birdsKey = "birdsDefeated";
	
	public BarGui _barGui;
	public TurboDistanceCounter _turboDistanceCounter;
	public TurboLostEffect _turboLostEffect;
	public ChallengeCounter _challengeCounter;
	public TextMesh _tenWavesCounter;
	
	public Transform _turboGetPrefab;
	public Transform _smokePrefab;
	public Transform _hurtEffectPrefab;
	public Transform _playerDiesPrefab;
	
	private float _speed = 8;
	private float _turboSpeed = 20;
	/// <summary>
	/// A jump starts at 28 upward and gravity takes 50 per second, so it peaks after 0.56 s at 7.84
	/// above the water unless the head room cuts it off.
	/// </summary>
	private float _jumpSpeed = 28;
	private float _gravity = 50;
	private float _headRoom = 0.75f;
	private float _swipeThreshold = 10;
	/// <summary>
	/// A full gauge drains over 100 distance units, which at turbo speed 20 takes 5 s.
	/// </summary>
	private float _turboLength = 100;
	private float _closeShaveTurbo = 0.1f;
	private float _closeShaveDelay = 0.5f;
	private float _smokeInterval = 0.75f;
	/// <summary>
	/// A jump within 0.2 s of landing does not count as having waited.
	/// </summary>
	private float _minimalWait = 0.2f;
	private int _tenWaves = 10;
	
	private SpriteManager _spriteManager;
	private Sprite _sprite;
	private Smoke[] _smokes;
	private int _smokeIndex;
	private float _smokeTimer;
	
	private float _waterY;
	private float _ySpeed;
	private bool _onWater = true;
	private float _waitTimer;
	private bool _waited;
	private int _waves;
	private int _headBumps;
	
	private int _score;
	private float _turbo;
	private float _turboStart;
	private bool _usedTurbo;
	private bool _onlyCloseShaves = true;
	private int _closeShaves;
	private int _pendingCloseShaves;
	private float _closeShaveTimer;
	
	public virtual void Awake () {
		_spriteManager = GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager") as SpriteManager;
		
		BIRDIE_ANIMATION = new Vector2[3];
		BIG_BIRDIE_ANIMATION = new Vector2[3];
		BAT_ANIMATION = new Vector2[3];
		// Each animation has three frames, stepped 77 or 101 pixels in x, turned into UV
		// coordinates.
		for (int i = 0; i < 3; i++) {
			BIRDIE_ANIMATION[i] = _spriteManager.PixelCoordToUVCoord(i * 77, 247);
			BIG_BIRDIE_ANIMATION[i] = _spriteManager.PixelCoordToUVCoord(i * 101, 323);
			BAT_ANIMATION[i] = _spriteManager.PixelCoordToUVCoord(i * 77, 480);
		}
		
		DISTANCE = CONTINUE_DISTANCE;
		IS_ALIVE = true;
		IS_TURBO = false;
		PAUSABLE = true;
		PLAYER_DELTA_X = REAL_DELTA_X = 0;
		BARRELS_COLLECTED_IN_A_ROW = 0;
		// A new array clears the bosses beaten in the previous run.
		_clearedBosses = new bool[4];
		
		// The spawn height is taken as the water line.
		_waterY = transform.position.y;
		PLAYER_X = transform.position.x;
		PLAYER_Y = _waterY;
	}
	
	public virtual void Start () {
		// The sprite size and atlas frame follow the chosen character, and any other id falls back
		// to the standard one.
		if (PLAYER_CHARACTER == CHARACTER_BLUEBERRY)
			_sprite = _spriteManager.AddSprite(gameObject, 1.4f, 339, 370, 83, 86, false);
		else if (PLAYER_CHARACTER == CHARACTER_WALKIETONKY)
			_sprite = _spriteManager.AddSprite(gameObject, 1.5f, 1317, 1151, 90, 101, false);
		else if (PLAYER_CHARACTER == CHARACTER_IJI)
			_sprite = _spriteManager.AddSprite(gameObject, 1.9f, 1102, 1263, 166, 101, false);
		else
			_sprite = _spriteManager.AddSprite(gameObject, 1.5f, 311, 99, 99, 98, false);
		_spriteManager.MoveBehind(_sprite, GameOver._bgSprite);
		
		// Ten smoke objects are reused in a ring while turbo lasts.
		_smokes = new Smoke[10];
		for (int i = 0; i < _smokes.Length; i++) {
			Transform smoke = Instantiate(_smokePrefab, transform.position, Quaternion.identity) as Transform;
			_smokes[i] = smoke.GetComponent(typeof(Smoke)) as Smoke;
		}
		
		_tenWavesCounter.gameObject.active = TEN_WAVES_MODE;
		_tenWavesCounter.text = "" + _tenWaves;
		_barGui.setScale(0);
		
		// Listening starts in Start, so close shaves sent before then are not received.
		Messenger.instance.Listen("closeshave", this);
	}
	
	public virtual void Update () {
		PLAYER_DELTA_X = REAL_DELTA_X = 0;
		// When deltaTime is zero, as on paused frames, the whole update is skipped.
		if (!IS_ALIVE || Time.deltaTime == 0)
			return;
		
		// Turbo starts only with a full gauge and a rightward swipe above 10.
		if (!IS_TURBO && _turbo >= 1 && TouchInput.getHighestDelta().x > _swipeThreshold) {
			IS_TURBO = true;
			_usedTurbo = true;
			_turboStart = DISTANCE;
			_turboDistanceCounter.show();
			if (TEN_WAVES_MODE)
				Achievements.postAchievement(Achievements.Ach_TURBOIN10WAVES);
		}
		
		// At 1/30 s a normal frame moves 8 / 30 ≈ 0.27 units and a turbo frame 0.67.
		PLAYER_DELTA_X = REAL_DELTA_X = (IS_TURBO ? _turboSpeed : _speed) * Time.deltaTime;
		DISTANCE += REAL_DELTA_X;
		
		// The score is floored, so the message and the checks run only when a whole meter changes.
		// Each check then posts its achievement again on every later meter.
		int score = Mathf.FloorToInt(DISTANCE - CONTINUE_DISTANCE);
		if (score != _score) {
			_score = score;
			new MessageSetScore(score);
			if (score >= 250) Achievements.postAchievement(Achievements.Ach_SURF1);
			if (score >= 500) Achievements.postAchievement(Achievements.Ach_SURF2);
			if (score >= 1000) Achievements.postAchievement(Achievements.Ach_SURF3);
			if (score >= 2000) Achievements.postAchievement(Achievements.Ach_SURF4);
			if (score >= 3000) Achievements.postAchievement(Achievements.Ach_SURF5);
			if (score >= 1000 && _closeShaves == 0)
				Achievements.postAchievement(Achievements.Ach_NOCLOSESHAVE);
			if (score >= 1000 && !_usedTurbo && !TEN_WAVES_MODE)
				Achievements.postAchievement(Achievements.Ach_LONGSTANDARDNOTURBO);
		}
		
		Vector3 position = transform.position;
		position.x += REAL_DELTA_X;
		if (_onWater) {
			_waitTimer += Time.deltaTime;
			// Jumping is only possible from the water. From the second wave on, a jump taken more
			// than 0.2 s after landing sets _waited.
			if (Input.GetMouseButtonDown(0)) {
				if (_waves > 0 && _waitTimer > _minimalWait)
					_waited = true;
				_onWater = false;
				_ySpeed = _jumpSpeed;
			}
		} else {
			_ySpeed -= _gravity * Time.deltaTime;
			position.y += _ySpeed * Time.deltaTime;
			// The top is the world y of the screen's top edge at depth 10, minus 0.75. Hitting it
			// while rising stops the climb and counts a head bump.
			float top = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 10)).y - _headRoom;
			if (position.y > top && _ySpeed > 0) {
				position.y = top;
				_ySpeed = 0;
				_headBumps++;
				if (_headBumps >= 100) Achievements.postAchievement(Achievements.Ach_HEAD100);
				if (_headBumps >= 200) Achievements.postAchievement(Achievements.Ach_HEAD200);
			}
			if (position.y <= _waterY) {
				position.y = _waterY;
				_onWater = true;
				_waitTimer = 0;
				_waves++;
				// The counter shows the waves left and never goes below 0.
				_tenWavesCounter.text = "" + Mathf.Max(_tenWaves - _waves, 0);
			}
		}
		transform.position = position;
		PLAYER_X = position.x;
		PLAYER_Y = position.y;
		
		if (TEN_WAVES_MODE && _waves >= _tenWaves) {
			if (!_usedTurbo && _score >= 100) Achievements.postAchievement(Achievements.Ach_SHORT10WAVESNOTURBO);
			if (!_usedTurbo && _score >= 180) Achievements.postAchievement(Achievements.Ach_LONG10WAVESNOTURBO);
			if (_score >= 300) Achievements.postAchievement(Achievements.Ach_LONG10WAVES);
			// _waited still false means every jump in the run followed its landing quickly.
			if (!_waited) Achievements.postAchievement(Achievements.Ach_MINIMAL);
			endRun();
			return;
		}
		
		// Each message restarts the 0.5 s timer, so shaves close together are credited as one
		// batch; three give 0.3 turbo.
		if (_pendingCloseShaves > 0) {
			_closeShaveTimer -= Time.deltaTime;
			if (_closeShaveTimer <= 0) {
				_closeShaves += _pendingCloseShaves;
				addTurbo(_pendingCloseShaves * _closeShaveTurbo, true);
				_pendingCloseShaves = 0;
			}
		}
		
		if (IS_TURBO) {
			int meters = Mathf.FloorToInt(DISTANCE - _turboStart);
			_turboDistanceCounter.setCounter(meters);
			if (meters >= 150) Achievements.postAchievement(Achievements.Ach_TURBODISTANCE1);
			if (meters >= 250) Achievements.postAchievement(Achievements.Ach_TURBODISTANCE2);
			
			// Smoke is spaced by distance, every 0.75 units, and cycles through the ring of ten.
			_smokeTimer -= REAL_DELTA_X;
			if (_smokeTimer <= 0) {
				_smokeTimer = _smokeInterval;
				_smokes[_smokeIndex].show(transform.position);
				_smokeIndex = (_smokeIndex + 1) % _smokes.Length;
			}
			
			// At turbo speed a 1/30 s frame drains 0.67 / 100 of the gauge, so a full gauge lasts
			// 150 frames.
			_turbo -= REAL_DELTA_X / _turboLength;
			if (_turbo <= 0) {
				_turbo = 0;
				// Resetting the flag lets the next fill qualify for the close-shave-only
				// achievement.
				_onlyCloseShaves = true;
				IS_TURBO = false;
				_turboDistanceCounter.turboOver();
				new MessageTurboEnd();
			}
			_barGui.setScale(_turbo);
		}
	}
	
	private void addTurbo (float amount, bool closeShave) {
		// Any gain that is not a close shave clears the flag until the gauge is emptied.
		_onlyCloseShaves = _onlyCloseShaves && closeShave;
		// The achievement fires only when this gain takes the gauge from below 1 to 1 or more.
		if (!IS_TURBO && _onlyCloseShaves && _turbo < 1 && _turbo + amount >= 1)
			Achievements.postAchievement(Achievements.Ach_CLOSESHAVETOTURBO);
		_turbo = Mathf.Min(_turbo + amount, 1);
		_barGui.setScale(_turbo);
	}
	
	public virtual void _CloseShave (MessageCloseShave message) {
		// Close shaves are ignored while dead or in turbo.
		if (!IS_ALIVE || IS_TURBO)
			return;
		_pendingCloseShaves++;
		_closeShaveTimer = _closeShaveDelay;
	}
	
	public virtual void onBonusEnter (GameObject barrel) {
		Vector3 position = barrel.transform.position;
		
		BARRELS_COLLECTED_IN_A_ROW++;
		if (BARRELS_COLLECTED_IN_A_ROW >= 20) Achievements.postAchievement(Achievements.Ach_BARRELSINAROW1);
		if (BARRELS_COLLECTED_IN_A_ROW >= 30) Achievements.postAchievement(Achievements.Ach_BARRELSINAROW2);
		
		addTurbo((barrel.GetComponent(typeof(ScoreObject)) as ScoreObject)._turbo, false);
		barrel.SendMessage("destroy");
		
		// Four turbo-get effects burst out at 45, 135, 225 and 315 degrees.
		for (int i = 0; i < 4; i++)
			Instantiate(_turboGetPrefab, position, Quaternion.Euler(0, 0, 45 + i * 90));
		_challengeCounter.show(position, Vector3.up, BARRELS_COLLECTED_IN_A_ROW);
	}
	
	public virtual void onHazardousEnter (GameObject hazard) {
		// In turbo every hazard is destroyed, and a boss can react through bossDefeated. Gulls
		// also raise the saved kill count and add their turbo.
		if (IS_TURBO) {
			hazard.SendMessage("destroy");
			hazard.SendMessage("bossDefeated", SendMessageOptions.DontRequireReceiver);
			if (hazard.GetComponent(typeof(Gull))) {
				int birds = PlayerPrefs.GetInt(_birdsKey, 0) + 1;
				PlayerPrefs.SetInt(_birdsKey, birds);
				if (birds >= 1000) Achievements.postAchievement(Achievements.Ach_BIRDS1);
				if (birds >= 5000) Achievements.postAchievement(Achievements.Ach_BIRDS2);
				ScoreObject scoreObject = hazard.GetComponent(typeof(ScoreObject)) as ScoreObject;
				if (scoreObject)
					addTurbo(scoreObject._turbo, false);
			}
			return;
		}
		
		// Outside turbo a hit drops any pending close shaves. Any turbo charge absorbs the hit and
		// is emptied, while an empty gauge ends the run.
		_pendingCloseShaves = 0;
		if (_turbo > 0) {
			_turbo = 0;
			_onlyCloseShaves = true;
			_turboLostEffect.show();
			Instantiate(_hurtEffectPrefab, transform.position, Quaternion.identity);
			_barGui.setScale(0);
		} else {
			_sprite.hidden = true;
			Instantiate(_playerDiesPrefab, transform.position, Quaternion.identity);
			// A second PlayerDies copy is flagged as the board.
			Transform board = Instantiate(_playerDiesPrefab, transform.position, Quaternion.identity) as Transform;
			(board.GetComponent(typeof(PlayerDies)) as PlayerDies)._board = true;
			endRun();
		}
	}
	
	private void endRun () {
		IS_ALIVE = false;
		IS_TURBO = false;
		PLAYER_DELTA_X = REAL_DELTA_X = 0;
		
		// The run's score is added to the lifetime distance kept in PlayerPrefs.
		int total = PlayerPrefs.GetInt(_totalDistanceKey, 0) + _score;
		PlayerPrefs.SetInt(_totalDistanceKey, total);
		if (total >= 2000) Achievements.postAchievement(Achievements.Ach_TRAVEL1);
		if (total >= 5000) Achievements.postAchievement(Achievements.Ach_TRAVEL2);
		if (total >= 10000) Achievements.postAchievement(Achievements.Ach_TRAVEL3);
		
		new MessageGameOver(_score);
	}
	
	public static void setClearBoss (int boss) {
		// An index outside 0 to 3 throws. In ten-waves mode the boss is recorded, but the
		// all-bosses achievement is never posted.
		_clearedBosses[boss] = true;
		if (TEN_WAVES_MODE)
			return;
		for (int i = 0; i < _clearedBosses.Length; i++)
			if (!_clearedBosses[i])
				return;
		Achievements.postAchievement(Achievements.Ach_ALLBOSSESONERUN);
	}
}
