/*
 * Builds one atlas sprite for a pooled background object and re-rolls how it looks each time it is
 * placed. Awake registers the sprite with the scene's sprite manager and orders it behind the
 * BackgroundHandler wave sprite chosen by _depth. It then applies atlas entry _useSprite, which is
 * zero on first run, and deactivates the object. init shows the sprite at a given x and calls
 * setSprite with a style index. setSprite draws frame, colour, width, height, tilt and flip from
 * that index's ranges. Update drifts the object with parallax and turbo and deactivates it once it
 * is behind the player.
 */
using UnityEngine;

public class BackgroundObjectRandomizer : MonoBehaviour 
{
	public Vector2[] 	_spriteCorners;
	public Vector2[]	_spriteFrameSizes;

	/// <summary>
	/// Per style index, an inclusive range of entries in _spriteCorners and _spriteFrameSizes: x is
	/// the low entry and y the high entry.
	/// </summary>
	public Vector2[] 	_spritesForEachIndex;

	public Color[]		_colors;
	public Vector2[]	_colorsForEachIndex;

	public float[]		_modScalesForEachIndex;
	public float[]		_yPositionsForEachIndex;

	public float[]		_randRotationsForEachIndex;
	public bool[]		_randFlipForEachIndex;

	public float		_parallaxOffset;
	public int			_depth;

	int					_useSprite;

	Sprite				_sprite;
	Vector2				_origScale;

	public virtual void Awake () 
	{
		_origScale = transform.localScale;
		
		GameObject obj = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = obj.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		// Width is the frame's aspect ratio and height is 1, so a 128 by 64 pixel frame gives a 2
		// by 1 quad.
		_sprite = spriteManager.AddSprite( this.gameObject, _spriteFrameSizes[_useSprite].x/_spriteFrameSizes[_useSprite].y, 1,
											(int)_spriteCorners[_useSprite].x,(int)_spriteCorners[_useSprite].y,
											(int)_spriteFrameSizes[_useSprite].x, (int)_spriteFrameSizes[_useSprite].y, false);
		
		spriteManager.MoveBehind(_sprite,BackgroundHandler._waves[_depth]);
		
		setSprite(_useSprite);

		// The object starts hidden and inactive until init is called.
		inActivate();
	}
	
	
	
	public virtual void init(int index,float X)
	{
		_sprite.hidden = false;
		transform.position = new Vector3(X,transform.position.y,transform.position.z);
		setSprite(index);
	}
	
	
	public virtual void inActivate()
	{
		if(_sprite != null)
			_sprite.hidden = true;
		
		gameObject.active = false;
	}
	
	
	public virtual void setSprite(int index)
	{
		// The float draw is truncated, so the range (2, 4) draws from 2 to 4.999 and yields 2, 3
		// or 4 with roughly equal odds.
		int	rand = (int)Random.Range(_spritesForEachIndex[index].x,_spritesForEachIndex[index].y + .999f);

		// UVs and size are rebuilt only when the drawn frame differs from the current one.
		if(rand != _useSprite)
		{
			_useSprite = rand;
		
			_sprite.uvDimensions = _sprite.manager.PixelSpaceToUVSpace(_spriteFrameSizes[_useSprite]);
			_sprite.lowerLeftUV = _sprite.manager.PixelCoordToUVCoord(_spriteCorners[_useSprite]);
			_sprite.SetSizeXY(_spriteFrameSizes[_useSprite].x/_spriteFrameSizes[_useSprite].y, 1);
		}
		
		
		int colorIndex = Mathf.FloorToInt(Random.Range(_colorsForEachIndex[index].x,_colorsForEachIndex[index].y + .999f));
		
		_sprite.SetColor(_colors[colorIndex]);
		
		transform.localScale = _origScale + new Vector2(_modScalesForEachIndex[index]*Random.value,0);
		
		// The object lands anywhere from the listed height down to one unit below it.
		float yPos = _yPositionsForEachIndex[index] - Random.value;
		
		transform.position = new Vector3(transform.position.x,yPos,transform.position.z);
		
		// Rotation is reset first so that tilt and flip from earlier reuses do not pile up.
		transform.rotation = Quaternion.identity;

		float flip = 0;
		if(_randFlipForEachIndex[index] && Random.value > .5f)
			flip = 180;

		// A 180 degree turn about y mirrors the sprite, and z gets a random tilt between minus and
		// plus the listed angle.
		transform.Rotate(new Vector3(0,flip,Random.Range(-_randRotationsForEachIndex[index],_randRotationsForEachIndex[index])));
	}
	
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(_parallaxOffset != 0)
		{
			// Shifts x by a fraction of the player's movement this frame, so 0.5 makes the object
			// trail at half the player's pace.
			float x = Player.REAL_DELTA_X * _parallaxOffset;

			transform.position = new Vector3(transform.position.x + x,transform.position.y,transform.position.z);
		}
			
		if(Player.IS_TURBO)
			transform.position = new Vector3(transform.position.x - Time.deltaTime*5,transform.position.y,transform.position.z);
		
		// The object is returned to the pool once it is 6.2 units left of the player.
		if(transform.position.x < Player.PLAYER_X - 6.2f)
			inActivate();
	}		
}
