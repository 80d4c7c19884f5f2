/*
 * Shows the end-of-run panel. Awake builds its backdrop and wipeout sprites, reads the stored best
 * for the current mode and hides everything. _GameOver later reveals the panel, records a new
 * best, sets the restart distance and label, and refreshes the achievement icon. show(true) parks
 * the panel at y 15 with a small negative _speed, and Update lets it fall to y 0 before clicks
 * reach the buttons through clicker. Player statics carry the mode, distance and continue
 * distance, and PlayerPrefs keeps the bests and the farthest continue point between runs.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class GameOver : MonoBehaviour {
	
	public TextMesh _numbersText;
	public TextMesh _personalBestText;
	public TextMesh _swipeText;
	public TextMesh _continueText;
	public TextMesh _menuText;
	public TextMesh _youSurfedText;
	public TextMesh _newRecordText;
	public TextMesh _totalText;
	
	public GameObject _tenWavesCounter;
	
	public Transform _wipeout;
	public Transform _backdrop;
	
	public Transform _menuButton;
	
	public Transform _achievementButton;
	public GameObject _achievementIconObject;
	
	private Sprite _achievementIcon;
	
	public Color _normalModeColor;
	public Color _tenWavesColor;
	
	/// <summary>
	/// PlayerPrefs keys: each mode keeps its own best, and continueDist holds the farthest restart
	/// point reached.
	/// </summary>
	public static string _bestKey = "best";
	public static string _tenWavesBestKey = "tenBest";
	public static string _continueDistanceKey = "continueDist";
	
	private Vector3 _numbersOriginalPosition;
	private Vector3 _newRecordOriginalPosition;
	
	private bool _newRecord = false;
	private float _newRecordDancingTimer = 0.0f;
	
	private bool _isActive = false;
	/// <summary>
	/// Vertical speed of the falling panel; zero means it has landed and clicks are accepted.
	/// </summary>
	private float _speed = 0.0f;
	
	private int _best = 0;
	
	private Sprite _wipeOutSprite;
	
	private Sprite[] _sprites;
	
	private bool _continueFromSelectedDistance = false;
	
	/// <summary>
	/// First backdrop tile, kept static so that other sprites, such as gulls, can be drawn behind
	/// the panel.
	/// </summary>
	public static Sprite _bgSprite;
	
	/// <summary>
	/// Grows the array by one and copies the old entries on each call; every sprite that show()
	/// must toggle is added here.
	/// </summary>
	public void pushIntoSpritesArray(Sprite sprite) {
		Sprite[] tempArray = _sprites;
		_sprites = new Sprite[_sprites.Length+1];
		tempArray.CopyTo(_sprites,0);
		_sprites[_sprites.Length-1] = sprite;
	}
	
	public void Awake () {
		
		_sprites = new Sprite[0];
		
		if (Player.TEN_WAVES_MODE)
			_best = PlayerPrefs.GetInt(_tenWavesBestKey,0);
		else
			_best = PlayerPrefs.GetInt(_bestKey,0);
         	printPersonalBest(_best);
		
		if (PlayerPrefs.GetInt("restartoption", 0) == 1)
			_continueFromSelectedDistance = true;
		
		GameObject spriteManager = GameObject.Find (" SpriteManager");
		
		SpriteManager linkedSpriteManager = spriteManager.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		Vector2 pixelCoord = new Vector2(1,2033);
		Color backdropColor;
		if (Player.TEN_WAVES_MODE)
			backdropColor = _tenWavesColor;
		else
			backdropColor = _normalModeColor;
		
		float size = 1.5f;
		float margin = 0;
		
		// Lays out a 6 by 4 grid of 24 tiles. With margin 0 the offset is (1.5i, -1.5j), so tile
		// (2,3) sits at (3, -4.5). Each tile is 1.8 wide, so neighbours overlap.
		for (int i = 0; i< 6; i++) {
			for (int j = 0; j< 4; j++) {
				Sprite newSprite = linkedSpriteManager.AddSprite(_backdrop.gameObject, size * 1.2f, 923, 1957, 154, 154, false);
				newSprite.SetOffset(new Vector3(size * i - j * margin, size * -j - i * margin, 0));
				newSprite.SetColor(backdropColor);
				pushIntoSpritesArray(newSprite);
				if (i == 0 && j == 0)
					_bgSprite = newSprite;
			}
		}
		
		_wipeOutSprite = linkedSpriteManager.AddSprite(_wipeout.gameObject, 10, (int)pixelCoord.x, (int)pixelCoord.y, 880, 254, false);
		
		pushIntoSpritesArray(_wipeOutSprite);

		// Pins the menu button to the bottom-left screen corner at depth 10, then nudges it
		// inward; the achievement button below does the same from the bottom-right.
		_menuButton.position = Camera.main.ScreenToWorldPoint(new Vector3(0,0,10));
		_menuButton.position = _menuButton.position + new Vector3(7.2f,0.83f,0);
		_menuText.transform.position = _menuButton.position;
		
		_numbersOriginalPosition = _numbersText.transform.localPosition;
		_newRecordOriginalPosition = _newRecordText.transform.localPosition;
		
		_achievementIcon = linkedSpriteManager.AddSprite(_achievementIconObject, 0.8f, 768,250,115,114, false);
		Vector2 iconFrame = linkedSpriteManager.PixelCoordToUVCoord(768,250);
		Vector2[] iconAnim = new Vector2[] { iconFrame, iconFrame };
		_achievementIcon.AddAnimation("idle",iconAnim,1,0);
		_achievementIcon.AddAnimation("new",2,3,-1);
		
		_achievementButton.position  = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,10));
		_achievementButton.position = _achievementButton.position + new Vector3(3.7f,1.62f,0);
	
		// The panel hangs from the top-right screen corner, and show(false) hides it until a game
		// ends.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,10));
		show(false);
	}
	
	public void Start () {
		Messenger.instance.Listen("gameover",this);
	}
	
	/// <summary>
	/// Waits a second, then reveals the panel, disables pausing and fills in the score texts.
	/// </summary>
	public IEnumerator _GameOver(MessageGameOver message) {
		yield return new WaitForSeconds(1.0f);
		show(true);
		_tenWavesCounter.active = false;
		
		Player.PAUSABLE = false;
		
		// Only a strictly higher score counts as a record; a tie shows the plain label.
		if (message._finalScore > _best) {
			newPersonalBest(message._finalScore);
			_newRecord = true;
			_newRecordText.renderer.enabled = true;
			_youSurfedText.renderer.enabled = false;
		} else {
			_newRecord = false;
			_newRecordText.renderer.enabled = false;
			_youSurfedText.renderer.enabled = true;
		}
		
		if (!Player.TEN_WAVES_MODE) { // not ten waves
			string text;
			int whole;
			int half;
			int thisTotal;
			
			// Runs under 500 give a plain restart and a zero continue distance, which also hides
			// the total.
			if (Player.DISTANCE < 500) {
				text = "Restart";
				whole = 0;
				half = 0;
				thisTotal = 0;
			} else if (_continueFromSelectedDistance) {
				
				// With the restart option on, the label keeps the earlier continue point, rounded
				// down to a half kilometre, while the saved total uses the current distance.
				whole = Mathf.FloorToInt(Player.CONTINUE_DISTANCE / 1000);
				half = (Player.CONTINUE_DISTANCE % 1000 < 500 ? 0 : 5);
				
				int totalWhole = Mathf.FloorToInt(Player.DISTANCE / 1000);
				int totalHalf = (Player.DISTANCE % 1000 < 500 ? 0 : 5);
				
				text = "Restart from "+whole+"."+half+"km";
				thisTotal = totalWhole * 1000 + totalHalf * 100;
			} else {
				// Rounds down to the half kilometre and caps at 999.5. A distance of 2730 gives
				// whole 2 and half 5, the label "Restart from 2.5km" and a continue distance of
				// 2500.
				whole = Mathf.FloorToInt(Mathf.Min(Player.DISTANCE,999500)/1000);
				half = (Player.DISTANCE % 1000 < 500 ? 0 : 5);
				text = "Restart from "+whole+"."+half+"km";
				thisTotal = whole * 1000 + half * 100;
			}
			
			Player.CONTINUE_DISTANCE = whole * 1000 + half * 100;
			
			_continueText.text = text;
			
			if (Player.CONTINUE_DISTANCE>0) {
				// Tenths come from the raw distance while kilometres come from thisTotal, so 2730
				// shows "Total: 2.7km".
				int dec = Mathf.FloorToInt(Player.DISTANCE % 1000 / 100);
				int thisTotalWhole = thisTotal/1000;
				_totalText.text = "Total: "+thisTotalWhole+"."+dec+"km";
				_totalText.renderer.enabled = true;
			} else
				_totalText.renderer.enabled = false;
			
			int lastContinue = PlayerPrefs.GetInt(_continueDistanceKey,0);
			if (thisTotal > lastContinue)
				PlayerPrefs.SetInt(_continueDistanceKey,thisTotal);
		} else {
			_totalText.renderer.enabled = false;
		}
		
		// A Unity object tests false when absent, so the label is hidden only where one exists.
		if (_swipeText) // in case of tutorial
			_swipeText.renderer.enabled = false;
		
		_numbersText.text = "" +message._finalScore+ "m";
		_numbersText.transform.localPosition = _numbersOriginalPosition;
		
		if (Achievements.hasNew())
			_achievementIcon.PlayAnim("new");
		else
			_achievementIcon.PlayAnim("idle");
		
		// The record sound plays half a second after the panel fills in.
		if (_newRecord) {
			yield return new WaitForSeconds(0.5f);
			audio.Play();
		}
		
		Achievements.rePostAllAchievements();
	}
	
	public void printPersonalBest(int score) {
		_personalBestText.text = ""+score+"m"; 
	}
	
	public void newPersonalBest(int score) {
		if (Player.TEN_WAVES_MODE)
			PlayerPrefs.SetInt(_tenWavesBestKey,score);
		else
			PlayerPrefs.SetInt(_bestKey,score);
		_best = score;
		printPersonalBest(_best);
	}
	
	public void Update () {
		if (_isActive) {
			// The panel accelerates downward at 60 units per second squared until y reaches 0,
			// where it is clamped and _speed is set to 0.
			if (_speed < 0) {
				_speed -= 60 * Time.deltaTime;
				Vector3 position = transform.position;
				position.y = transform.position.y + _speed * Time.deltaTime;
				transform.position = position;
				if (transform.position.y <= 0) {
					position = transform.position;
					position.y = 0;
					transform.position = position;
					_speed = 0;
				}
			}
		
			if (_speed==0 && Input.GetMouseButtonDown(0)) {
				clicker();
			}
			
			if (_newRecord) {
				// Every 0.02 seconds both texts move to a random offset of up to 0.05 from their
				// rest positions; subtracting from the timer keeps the remainder.
				_newRecordDancingTimer += Time.deltaTime;
				if (_newRecordDancingTimer >= 0.02f) {
					_newRecordDancingTimer -= 0.02f;
					_numbersText.transform.localPosition = _numbersOriginalPosition + new Vector3(Random.Range(-0.05f,0.05f),Random.Range(-0.05f,0.05f),0);
					_newRecordText.transform.localPosition = _newRecordOriginalPosition + new Vector3(Random.Range(-0.05f,0.05f),Random.Range(-0.05f,0.05f),0);
				}
			}
		}
	}
	
	public void clicker() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Only hits within 100 units on objects tagged "Button" receive a "clicked" message.
		if (Physics.Raycast (ray, out hit, 100) && hit.collider.gameObject.tag == "Button") {
			hit.collider.gameObject.SendMessage("clicked");
		}
	}
	
	/// <summary>
	/// Toggles the renderer and active state of every direct child and the hidden flag of each
	/// sprite in _sprites. It then resets the panel to y 15 with a small downward speed, so Update
	/// starts the drop.
	/// </summary>
	public void show(bool show) {
		if (renderer)
			renderer.enabled = show;
		foreach (Transform child in gameObject.transform) {
            if (child.renderer) child.renderer.enabled = show;
            child.gameObject.active = show;
        }
        
        for (int i = 0; i<_sprites.Length;i++)
        	_sprites[i].hidden = !show;
        
        _isActive = show;
        _speed = -0.01f;
        Vector3 position = transform.position;
        position.y = 15;
        transform.position = position;
	}
}
