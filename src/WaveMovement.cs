/*
 * A scrolling band of repeated wave sprites that bobs up and down and keeps pace with the player
 * by jumping in whole steps of _loop. Awake lays out 24 tiles spaced _loop apart around the object
 * and registers the first tile with BackgroundHandler. Update moves the band along a squared
 * bobbing curve with forward drift, parallax and turbo. _loopAlpha tracks how far the band's own
 * motion trails player travel. When that gap passes one tile width, the band shifts by a whole
 * tile, which looks unchanged because the tiles repeat.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveMovement : MonoBehaviour
{
	public int _waveIndex;
	public float _waveOffset;
	public float _waveTimeScale;
	public float _waveHeight;
	private float _waveLength;
	public float _parallaxOffset;
	public float _waveHeightScale;
	public float _loop;
	private float _loopAlpha;
	private float _baseY;
	private float _waveLoop;
	public Color _tintColor;
	public bool _tintWBackground;
	private Transform _thisTransform;
	private Transform _camera;
	public WaveMovement()
	{
		_waveTimeScale = 1f;
		_waveHeight = 1f;
		_waveLength = 0.01f;
		_waveHeightScale = 1f;
		_loop = 2f;
	}
	public virtual void Awake()
	{
		_thisTransform = base.transform;
		_camera = Camera.main.transform;
		_baseY = _thisTransform.position.y;
		// _waveOffset sets the starting phase, so bands with different offsets do not bob in step.
		_waveLoop = _waveOffset;
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = (spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager);
		int spriteCount = 24;
		float widthScale = 1.08571434f;
		int i = 0;
		Sprite sprite;
		while (i < spriteCount)
		{
			sprite = spriteManager.AddSprite(base.gameObject, _loop * widthScale, _loop * widthScale * 1.254f * _waveHeightScale, 1816, 175, 138, 173, false);
			// Offsets run from 12 × _loop for i = 0 down to -11 × _loop for i = 23.
			sprite.SetOffset(new Vector3(_loop * ((spriteCount >> 1) - i), 0f, 0f));
			sprite.SetColor(_tintColor);
			if (i == 0)
			{
				BackgroundHandler.addWave(sprite, _waveIndex);
			}
			i++;
		}
	}
	public virtual void Update()
	{
		// The phase cycles through 0..2. The two branches fold it into 0..1..0, so height follows
		// a squared curve that peaks at _baseY + _waveHeight when the phase is 1.
		_waveLoop = (_waveLoop + Time.deltaTime * _waveTimeScale) % 2f;
		float x;
		Vector3 position;
		if (!(_waveLoop >= 1f))
		{
			position = _thisTransform.position;
			position.y = _baseY + _waveLoop * _waveLoop * _waveHeight;
			_thisTransform.position = position;
			position = _thisTransform.position;
			// Forward drift per frame is phase × _waveLength + 0.01, and _loopAlpha subtracts the
			// same amount.
			position.x = _thisTransform.position.x + (_waveLoop * _waveLength + 0.01f);
			_thisTransform.position = position;
			_loopAlpha -= _waveLoop * _waveLength + 0.01f;
		}
		else
		{
			position = _thisTransform.position;
			position.y = _baseY + (2f - _waveLoop) * (2f - _waveLoop) * _waveHeight;
			_thisTransform.position = position;
			position = _thisTransform.position;
			position.x = _thisTransform.position.x + ((2f - _waveLoop) * _waveLength + 0.01f);
			_thisTransform.position = position;
			_loopAlpha -= (2f - _waveLoop) * _waveLength + 0.01f;
		}
		if (_parallaxOffset != 0f)
		{
			x = Player.REAL_DELTA_X * _parallaxOffset;
			position = _thisTransform.position;
			position.x = _thisTransform.position.x + x;
			_thisTransform.position = position;
			_loopAlpha -= x;
		}
		if (Player.IS_TURBO)
		{
			position = _thisTransform.position;
			position.x = _thisTransform.position.x - Time.deltaTime * 5f;
			_thisTransform.position = position;
		}
		// _loopAlpha now holds player travel minus the band's bob and parallax motion. The turbo
		// drift is not counted.
		_loopAlpha += Player.REAL_DELTA_X;
		// With _loop at 2, a gap of 2 moves the band forward one tile and lowers the counter by 2.
		// A negative counter moves it back one tile instead.
		if (!(_loopAlpha < _loop))
		{
			_loopAlpha -= _loop;
			position = _thisTransform.position;
			position.x = _thisTransform.position.x + _loop;
			_thisTransform.position = position;
		}
		else if (!(_loopAlpha >= 0f))
		{
			_loopAlpha += _loop;
			position = _thisTransform.position;
			position.x = _thisTransform.position.x - _loop;
			_thisTransform.position = position;
		}
		// If the camera is more than one tile ahead, the band takes one extra tile step per frame
		// until it catches up.
		if (!(_camera.position.x - _thisTransform.position.x <= _loop))
		{
			position = _thisTransform.position;
			position.x = _thisTransform.position.x + _loop;
			_thisTransform.position = position;
		}
	}
}
