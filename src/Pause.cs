/*
 * Freezes the game by setting Time.timeScale to zero, shows this object's renderer and moves the
 * exit button into view; unpausing reverses all three. Pausing comes from lost focus, the
 * application pausing, or a click in the top-left corner. While paused, a click first reaches any
 * Button-tagged object under the cursor, then resumes.
 */
using UnityEngine;

[System.Serializable]
public class Pause : MonoBehaviour {
	
	private int _pauseX;
	private int _pauseY;
	
	private float _lastTimeScale = 1;
	
	public static bool _paused = false;
	
	public bool _screenHasPauseButton = false;
	
	public GameObject _exitButton;
	private float _yExitButton;
	
	public void OnApplicationFocus(bool focus) {
		if (!focus) // lost focus
			pause();
	}
	
	public void OnApplicationPause(bool pause) {
		if (pause) // paused--- e.g. call home!!!
			this.pause();
	}
	
	public void pause() {
		if (!_paused && Player.PAUSABLE) {
			_paused = true;
			// Saved so that unpause() restores the scale that was running, which need not be 1.
			_lastTimeScale = Time.timeScale;
			Time.timeScale = 0;
			if (renderer) renderer.enabled = true;
			
			if (_exitButton) {
				Vector3 position = _exitButton.transform.position;
				position.y = _yExitButton;
				_exitButton.transform.position = position;
			}
		}
	}
	
	public void Start() {
		_pauseX = (int)(Screen.width * 0.3f);
		// Mouse y counts from the bottom, so on a 1000-pixel-high screen the pause zone starts at
		// y 800, the top fifth.
		_pauseY = (int)(Screen.height - Screen.height * 0.2f);
		
		if (_exitButton) {
			_yExitButton = _exitButton.transform.position.y;
			Vector3 position = _exitButton.transform.position;
			position.y = -50;
			_exitButton.transform.position = position;
		}
	}
	
	public void Update () {
		if (_screenHasPauseButton) {
			if (_paused) {
				if (Input.GetMouseButtonDown(0))
					clicker();
			
				// The same click that pressed a button also resumes the game.
				if (Input.GetMouseButtonDown(0))
					unpause();
			} else {
				if (Input.GetMouseButtonDown(0)) {
					if (Input.mousePosition.y >= _pauseY)
						if (Input.mousePosition.x < _pauseX)
							pause();
				}
			}
		}
	}
	
	public void clicker() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit, 100) && hit.collider.gameObject.tag == "Button") {
			hit.collider.gameObject.SendMessage("clicked");
		}
	}
	
	public void unpause() {
		_paused = false;
		Time.timeScale = _lastTimeScale;	
		if (renderer) renderer.enabled = false;
		
		if (_exitButton) {
			Vector3 position = _exitButton.transform.position;
			position.y = -50;
			_exitButton.transform.position = position;
		}
	}
}
