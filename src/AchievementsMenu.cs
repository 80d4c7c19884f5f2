/*
 * Draws a full-screen, scrollable list of every achievement with immediate-mode GUI and handles
 * its touch and mouse input. Awake picks a scale of 1, 1.5 or 2 from the screen width. OnGUI uses
 * that scale to lay out each row, the scrollbar, the header with the taken/total count and the
 * close button, reading earned and new states from Achievements every frame. Update drives
 * vertical scrolling with inertia, horizontal panning on narrow screens and closing, which hides
 * this object and turns _spriteManager back on.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AchievementsMenu : UnityEngine.MonoBehaviour
{
	public Texture _texture;
	public Font _bigFont;
	public Font _smallFont;
	public Font _mediumFont;
	public Color _bgColor;
	public Color _yellow;
	public int _maxScroll;
	public Texture _caption;
	public Color[] _headerColors;
	public Texture _trophy;
	public Texture _new;
	public Texture _listingBg;
	public Color _takenColor;
	public Color _notTakenColor;
	public Color _notTakenTrophyColor;
	public Texture _scroller;
	public Texture _closeButton;
	public Texture _gameCenter;
	private bool _showGameCenter;
	private int _closeSize;
	private bool _letGoFirst;
	private GUIStyle _style;
	private GUIStyle _styleCenter;
	private float _scrollX;
	private float _scrollY;
	private float _scrollSpeed;
	private float _newFlasherTimer;
	private float _slideIn;
	private int _guiWidth;
	private Vector2 _lastMousePosition;
	private int _screenW;
	private int _screenH;
	private float _format;
	private int _numOfAch;
	private Vector2 _captionSize;
	private float _achTitleH;
	private int _scrollerWidth;
	public AudioSource _closeAudio;
	public GameObject _spriteManager;
	public AchievementsMenu()
	{
		// A _slideIn of 1 means the panel starts a full screen height below its resting place.
		_slideIn = 1f;
		_guiWidth = 480;
		_format = 1f;
		_scrollerWidth = 16;
	}
	
	public virtual void Awake ()
	{
		_style = new GUIStyle();
		_style.normal.textColor = Color.white;
		_style.font = _smallFont;
		_style.wordWrap = true;
		_styleCenter = new GUIStyle();
		_styleCenter.normal.textColor = Color.white;
		_styleCenter.font = _smallFont;
		_styleCenter.alignment = TextAnchor.UpperCenter;
		_screenW = Screen.width;
		_screenH = Screen.height;
		// A 1024-pixel-wide screen is at least 960, so it gets scale 2 and a 960-pixel column; an
		// 800-pixel screen is above 720, so it gets scale 1.5 and a 720-pixel column.
		if(_screenW >= _guiWidth * 2)
		{
			_format = 2f;
			_guiWidth = _guiWidth * 2;
			_style.font = _styleCenter.font = _bigFont;
		}
		else
		{
			if(_screenW > _guiWidth * 1.5f)
			{
				_format = 1.5f;
				_guiWidth = (int)(_guiWidth * 1.5f);
				_style.font = _styleCenter.font = _mediumFont;
			}
			else
			{
				_style.font = _styleCenter.font = _smallFont;
			}
		}
		_captionSize = new Vector2(256f, 64f) * _format;
		_closeSize = (int)_captionSize.y;
		// The title row height follows the chosen font, so the row layout scales with it.
		_achTitleH = _style.lineHeight;
	}
	
	public virtual void Start ()
	{
		_numOfAch = Achievements.getNumberOfAchievements();
		// Reading the count in Start rather than Awake relies on Achievements.Awake having already
		// filled its table.
		this.gameObject.active = false;
	}
	
	public virtual void OnGUI ()
	{
		if(_slideIn>0)
		{
			// Ease-out: each frame removes twice the remaining offset times deltaTime plus a small
			// constant, so the slide slows near the end but still reaches zero. At 0.5 with
			// deltaTime 0.02 it drops by 0.022 to 0.478.
			_slideIn -= Time.deltaTime * (_slideIn * 2f) + Time.deltaTime * 0.1f;
			if(_slideIn<=0)
			{
				_slideIn = 0;
			}
			// The matrix is set only while sliding; the frame that reaches zero sets a zero
			// offset, which then stays in place.
			GUI.matrix = Matrix4x4.TRS(new Vector3(0f, _screenH * _slideIn, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
		}
		// The timer cycles every 2 seconds, and the two Lerp branches fade new rows from blue to
		// _takenColor and back.
		_newFlasherTimer = (_newFlasherTimer+Time.deltaTime) % 2;
		Color bnew;
		if(_newFlasherTimer<1)
		{
			bnew = Color.Lerp(Color.blue, _takenColor, _newFlasherTimer);
		}
		else
		{
			bnew = Color.Lerp(Color.blue, _takenColor, 2-_newFlasherTimer);
		}
		GUI.depth = -5;
		int x = (int)((_screenW - _guiWidth) * 0.5f + _scrollX);
		GUI.color = _bgColor;
		GUI.DrawTexture(new Rect(0f, 0f, _screenW, _screenH), _texture, ScaleMode.StretchToFill, true, 0f);
		float y = _captionSize.y + 20f + _scrollY;
		float sf = 20f * _format;
		float h = _achTitleH * 3f;
		float lw = _guiWidth - _scrollerWidth;
		// Each row is a quarter of the list width tall, and lht overlaps rows by 27 scaled pixels.
		// At scale 1, lw is 464, lh is 116 and lht is 89.
		int lh = (int)(lw * 0.25f);
		int lhm = (int)(-27 * _format);
		int lht = lh + lhm;
		int p = 10;
		int t = (int)h;
		int tx = (int)(x + h + p * 2);
		int tw = (int)(lw - t - p * 4);
		// The scroll range is one row more than all the rows, minus the screen height: 35 rows of
		// 89 on a 320-pixel screen gives 3204 - 320 = 2884.
		this._maxScroll = lht * (_numOfAch + 1) - this._screenH;
		// Skips rows scrolled above the top: the first visible index is -y divided by the row
		// step, truncated.
		int totalShown = (int)(y/lht*-1);
		for(int i = totalShown; i < this._numOfAch; i++)
		{
			// Stops at the first row whose top lies below the screen, so only visible rows read
			// PlayerPrefs.
			if(y + lht * i > _screenH)
			{
				break;
			}
			bool taken = Achievements.getAchievementStatus(i);
			bool nnew = Achievements.getAchievement(i)._isNew;
			// The new state takes priority over taken for the row background color.
			if(nnew)
			{
				GUI.color = bnew;
			}
			else
			{
				if(taken)
				{
					GUI.color = _takenColor;
				}
				else
				{
					GUI.color = _notTakenColor;
				}
			}
			GUI.DrawTexture(new Rect(x, y + lht * i, lw, lh), _listingBg, ScaleMode.StretchToFill, true, 0f);
			if(taken)
			{
				GUI.color = Color.white;
			}
			else
			{
				GUI.color = _notTakenTrophyColor;
			}
			GUI.DrawTexture(new Rect(x + p * 1.5f, y + lht * i + sf, t, t), _trophy, ScaleMode.StretchToFill, true, 0f);
			if(nnew)
			{
				GUI.DrawTexture(new Rect(x+p*1.5f+t*0.25f, y + lht * i + sf + t * 0.25f, t * 0.5f, t * 0.5f), _new, ScaleMode.StretchToFill, true, 0f);
			}
			GUI.color = _yellow;
			GUI.Label(new Rect(tx, y + lht * i + sf, tw, _achTitleH), Achievements.getAchievement(i)._title.ToUpper(), _style);
			GUI.color = Color.white;
			GUI.Label(new Rect(tx, y + lht * i + _achTitleH + sf, tw, h * 0.67f), Achievements.getAchievement(i)._description, _style);
		}
		GUI.color = _notTakenTrophyColor;
		GUI.DrawTexture(new Rect(_screenW - _scrollerWidth,this._captionSize.y, _scrollerWidth, _screenH - _captionSize.y), _texture, ScaleMode.StretchToFill, true, 0f);
		// 0 at the top of the range and 1 at the bottom; the thumb moves along the track below the
		// caption.
		float scrollRatio = -_scrollY / this._maxScroll;
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(_screenW - _scrollerWidth, (_screenH - _scrollerWidth * 4 - _captionSize.y) * scrollRatio + _captionSize.y, _scrollerWidth, _scrollerWidth * 4), _scroller, ScaleMode.StretchToFill, true, 0f);
		//end of listing
		int h2 = (int)(4 * _format);
		// The header is drawn after the list so that it covers rows scrolled under it.
		GUI.color = this._headerColors[1];
		GUI.DrawTexture(new Rect(0f, 0f, _screenW, this._captionSize.y), _texture, ScaleMode.StretchToFill, true, 0f);
		GUI.color = this._headerColors[0];
		GUI.DrawTexture(new Rect(0f, 0f, _screenW, h2), _texture, ScaleMode.StretchToFill, true, 0f);
		GUI.color = this._headerColors[2];
		GUI.DrawTexture(new Rect(0f, this._captionSize.y - h2, _screenW, h2), _texture, ScaleMode.StretchToFill, true, 0f);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(x, 0f, this._captionSize.x, this._captionSize.y), this._caption, ScaleMode.StretchToFill, true, 0f);
		int trophySize = (int)(32f * _format);
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(x + _captionSize.x + 20f * _format, h2 * 2, trophySize, trophySize), _trophy, ScaleMode.StretchToFill, true, 0f);
		string status = Achievements.getTotalStatusString();
		GUI.color = Color.white;
		GUI.Label(new Rect(x + _captionSize.x - 1, trophySize + h2 * 2 - 2, trophySize+40f*_format, 64f*_format), status, _styleCenter);
		//close button
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(_screenW - _closeSize + h2 * 5, h2 * 4, _closeSize - h2 * 8, _closeSize - h2 * 8), _closeButton, ScaleMode.StretchToFill, true, 0f);
		if(_showGameCenter)
			GUI.DrawTexture(new Rect(_screenW - _closeSize * 2 + h2 * 10, h2 * 4, _closeSize - h2 * 8, _closeSize - h2 * 8), _gameCenter, ScaleMode.StretchToFill, true, 0f);
	}
	
	public virtual void Update ()
	{
		// All input, including closing, waits until the slide-in finishes; the clamp at the end
		// still runs.
		if(_slideIn==0)
		{
			if(Input.touchCount==1)
			{
				Touch t = Input.GetTouch(0);
				if(t.phase==TouchPhase.Moved)
				{
					_scrollY += -t.deltaPosition.y;
					_scrollSpeed = -t.deltaPosition.y;
				}
			}
			else
			{
				// Without a single touch, the last drag speed keeps scrolling and shrinks by a
				// factor of 1 - 4·deltaTime each frame.
				_scrollY += _scrollSpeed;
				_scrollSpeed *= 1 - Time.deltaTime * 4;
			}
			if(Screen.width < _guiWidth)
			{
				// _letGoFirst requires one release first, so a press already held when the menu
				// appears does not pan it.
				if(Input.GetMouseButton(0) && _letGoFirst)
				{
					_scrollX -= TouchInput.getHighestDelta().x;
					// Panning is limited to half the overflow each way: a 720 column on a 640
					// screen pans between -40 and 40.
					_scrollX = Mathf.Clamp(_scrollX, (Screen.width-_guiWidth)*0.5f, (_guiWidth-Screen.width)*0.5f);
				}
				else if(!Input.GetMouseButton(0))
				{
					_letGoFirst = true;
				}
			}
			else
			{
				_scrollX = 0f;
			}
			// The first frame after the slide-in hides _spriteManager; closing the menu turns it
			// back on.
			if(_spriteManager.active)
			{
				_spriteManager.active = false;
				if(_showGameCenter)
					Achievements.rePostAllAchievements();
			}
			if(Input.GetMouseButtonDown(0))
			{
				//close pressed
				if(Input.mousePosition.x > Screen.width - _closeSize * 0.9f && Input.mousePosition.y > Screen.height - _closeSize)
				{
					_closeAudio.Play();
					_slideIn = 1f;
					Achievements.clearAllNewStatuses();
					_scrollY = 0f;
					_letGoFirst = false;
					_spriteManager.active = true;
					this.gameObject.active = false;
				}
				else
				{
					if(_showGameCenter)
					{
						if(Input.mousePosition.x < Screen.width - _closeSize * 0.9f && Input.mousePosition.y > Screen.height - _closeSize)
						{
							if(!GameCenterBinding.isGameCenterAvailable())
							{
								return;
							}
							// The first tap signs the player in; later taps open the achievements
							// view.
							if(!GameCenterBinding.isPlayerAuthenticated())
							{
								GameCenterBinding.authenticateLocalPlayer();
							}
							else
							{
								GameCenterBinding.showAchievements();
							}
						}
					}
				}
			}
		}
		// Keeps _scrollY between -_maxScroll and 0, so any scrolling past either end is undone
		// each frame.
		_scrollY = Mathf.Clamp(_scrollY, -this._maxScroll, 0f);
	}
}
