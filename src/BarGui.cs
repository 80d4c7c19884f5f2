/*
 * Drives a turbo meter made of a bar sprite and a border sprite taken from the shared atlas.
 * setScale stretches the bar along x. At exactly 1 it shows the swipe prompt when not in turbo,
 * turns the HUD fire on, and plays the activation sound on entering the full state. At 0, or while
 * the bar shrinks, it hides the prompt and fire. Update pulses the bar colour between _colors[1]
 * and _colors[2] while full and restores _colors[0] once after leaving that state.
 */
using UnityEngine;

public class BarGui 					 : MonoBehaviour
{
	public Texture				_barFrame;
	public Texture				_barImage;
	public HUDFire				_hudFire;
	
	public TextMesh				_swipeText;
	
	int							_screenHeight;
	int							_middleScreen;
	float						_scale;
	
	int							_displayMode;
	
	int							IDLE = 0;
	int							FULL = 1;
	
	public Color[]				_colors;
	public float				_faderTime = 0.5f;
	
	float						_displayTimer;
	
	public AudioSource			_turboActiveSound;

	public Transform			_borderTransform;
	public Transform			_barTransform;
	
	/// <summary>
	/// Static, so setFireSpriteBehindBarSprite does nothing until setupGui has created the bar.
	/// </summary>
	static Sprite				_barSprite;
	
	public virtual void Start () 
	{
		_screenHeight = Screen.height;
		_middleScreen = (int)(Screen.width*.5f);
		
		setupGui();
	}
	
	public static void setFireSpriteBehindBarSprite(Sprite fire)
	{
		if(_barSprite != null)
			_barSprite.manager.MoveBehind(fire,_barSprite);
	}
	
	public virtual void setupGui()
	{
		GameObject obj = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = obj.GetComponent("LinkedSpriteManager") as SpriteManager;
		 _barSprite = spriteManager.AddSprite(_barTransform.gameObject, 2*1.6040063f,1621,1886,16,16,false);
		 // Shifts the quad by half its width so that it lies to one side of its transform and x
		 // scaling stretches it from that edge.
		 _barSprite.SetOffset(new Vector3(1.6040063f,0,0));
		 _barSprite.SetColor(_colors[0]);
		
		Vector2 pos = new Vector2(1520,1846);
		spriteManager.AddSprite(_borderTransform.gameObject,  3.63f,(int)pos.x,(int)pos.y,256,32,false);
	}
	
	public virtual void setScale(float scale)
	{
		float lastScale = _scale;
	
		_barTransform.localScale = new Vector3(_scale = scale,_barTransform.localScale.y,_barTransform.localScale.z);
		
		// Only exact 1 and exact 0 reach these branches, and every value in between takes the last
		// branch.
		if(scale == 1)
		{
			if(!Player.IS_TURBO)
			_swipeText.renderer.enabled = true;
			
			_hudFire.toggleFire(true);
			
			// Guards the sound so it plays once per fill, not on every call made while the bar is
			// full.
			if(_displayMode != FULL)
			{
				_turboActiveSound.Play();
				_displayMode = FULL;
			}
		}
		else if(scale == 0)
		{
			_hudFire.toggleFire(false);
	
			_displayMode = IDLE;
			if(_swipeText)
			_swipeText.renderer.enabled = false;
		}
		else
		{
			// A rising fill only calls getFire. A falling fill hides the prompt and fire, and
			// leaves the state FULL during turbo so the pulse keeps running.
			if(lastScale < _scale)
			{
				_hudFire.getFire();
			}
			else
			{
				if(_swipeText)
				_swipeText.renderer.enabled = false;
				_hudFire.toggleFire(false);
				
				if(!Player.IS_TURBO)
					_displayMode = IDLE;
			}
		}
	}
	
	/// <summary>
	/// Remembers the last mode applied so that _colors[0] is set once after leaving FULL rather
	/// than every frame.
	/// </summary>
	int _lastDisplayMode;
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(_displayMode == FULL)
		{
			_barSprite.SetColor(fadeColor());
		
			_lastDisplayMode = FULL;
		}		
		else if(_displayMode == IDLE && _lastDisplayMode == FULL)
		{
			_barSprite.SetColor(_colors[0]);
			
			_lastDisplayMode = IDLE;
		}
		
	}
	
	public virtual Color fadeColor()
	{
		// Triangle wave: with _faderTime 0.5 the timer cycles over 0 to 1, and 0.25 or 0.75 both
		// give mod 0.5, so the colour goes from _colors[1] to _colors[2] and back each second.
		_displayTimer = (_displayTimer + Time.deltaTime)%(_faderTime*2);
	
		float mod = _displayTimer;
		
		if(_displayTimer >= _faderTime)
		{
			mod = _faderTime*2 - _displayTimer;
		}
		
		mod /= _faderTime;
		
		return Color.Lerp(_colors[1],_colors[2],mod);
	}
}
