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
		_waveLoop = _waveOffset;
		GameObject gameObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = (gameObject.GetComponent("LinkedSpriteManager") as SpriteManager);
		int num = 24;
		float num2 = 1.08571434f;
		int num3 = 0;
		Sprite sprite;
		while (num3 < num)
		{
			sprite = spriteManager.AddSprite(base.gameObject, _loop * num2, _loop * num2 * 1.254f * _waveHeightScale, 1816, 175, 138, 173, false);
			sprite.SetOffset(new Vector3(_loop * ((float)(num >> 1) - (float)num3), 0f, 0f));
			sprite.SetColor(_tintColor);
			if (num3 == 0)
			{
				BackgroundHandler.addWave(sprite, _waveIndex);
			}
			num3++;
		}
	}
	public virtual void Update()
	{
		_waveLoop = (_waveLoop + Time.deltaTime * _waveTimeScale) % 2f;
		float num;
		Vector3 position;
		if (!(_waveLoop >= 1f))
		{
			position = _thisTransform.position;
			position.y = _baseY + _waveLoop * _waveLoop * _waveHeight;
			_thisTransform.position = position;
			position = _thisTransform.position;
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
			num = Player.REAL_DELTA_X * _parallaxOffset;
			position = _thisTransform.position;
			position.x = _thisTransform.position.x + num;
			_thisTransform.position = position;
			_loopAlpha -= num;
		}
		if (Player.IS_TURBO)
		{
			position = _thisTransform.position;
			position.x = _thisTransform.position.x - Time.deltaTime * 5f;
			_thisTransform.position = position;
		}
		_loopAlpha += Player.REAL_DELTA_X;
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
		if (!(_camera.position.x - _thisTransform.position.x <= _loop))
		{
			position = _thisTransform.position;
			position.x = _thisTransform.position.x + _loop;
			_thisTransform.position = position;
		}
	}
}
