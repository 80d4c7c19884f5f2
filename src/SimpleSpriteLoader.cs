/*
 * Start registers this object as a sprite in the named manager, optionally brings it to the front
 * and offsets it, and builds and plays a looping UV animation for multi-frame sprites; OnDestroy
 * removes the sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleSpriteLoader : MonoBehaviour {
	
	#region Variables
	
	public Sprite _sprite;
	public String _managerName;
	public bool _isBillboarded;
	public Vector2 _frameSize;
	public Vector2 _frameLowerLeftCorner;
	public Vector3 _offset;
	public int _animationLength;
	public float _animationFrameRate;
	public int _animationMapRowLength;
	public bool _bringToFront;
		
	#endregion
	
	#region Constructor
	
	public SimpleSpriteLoader () {
		// The default name begins with a space, so the scene object's name must begin with one
		// too.
		_managerName = " SpriteManager";
	}
	
	#endregion
	
	#region Standard Unity methods
	
	public virtual void Start () {
		GameObject manager = GameObject.Find(_managerName);
		SpriteManager spriteManager = manager.GetComponent("LinkedSpriteManager") as SpriteManager;
		// The width is 1 and the height is the frame's aspect ratio, e.g. 32x64 pixels gives 1 by
		// 2.
		_sprite = spriteManager.AddSprite(gameObject, 1, _frameSize.y/_frameSize.x, (int)_frameLowerLeftCorner.x, (int)_frameLowerLeftCorner.y, (int)_frameSize.x, (int)_frameSize.y, _isBillboarded);
		
		if (_bringToFront)
			spriteManager.MoveToFront(_sprite);
		if (_offset != Vector3.zero)
			_sprite.SetOffset(_offset);
		if (_animationLength > 1)
		{
			// This keeps the row length within 1 to _animationLength.
			if ( _animationMapRowLength > _animationLength)
				_animationMapRowLength = _animationLength;
			else if (_animationMapRowLength<1)
				_animationMapRowLength = 1;
			// Integer division plus 1 adds a spare row when the frames divide evenly: 8 frames at
			// 4 per row gives 3 rows.
			int colLen = Mathf.FloorToInt(_animationLength/_animationMapRowLength) + 1;
			UVAnimation newAnim = new UVAnimation();
			newAnim.BuildUVAnim(spriteManager.PixelCoordToUVCoord(_frameLowerLeftCorner), spriteManager.PixelSpaceToUVSpace(_frameSize), _animationMapRowLength, colLen, _animationLength, _animationFrameRate);
			newAnim.loopCycles = -1;
			_sprite.AddAnimation(newAnim);
			_sprite.PlayAnim(newAnim);
		}
	}
	
	public virtual void OnDestroy () {
		if (_sprite != null)
			_sprite.manager.RemoveSprite(_sprite);
	}
	
	#endregion
}
