/*
 * A shot that grows in, pulses and drifts right at 4 units/s, and is destroyed once it is 5 units
 * behind the player. destroy removes its Hazardous component and starts a fade in which it expands
 * and turns transparent over 0.2 s before the object is destroyed. OnDestroy releases the sprite
 * from its manager whenever the object is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class OctoHeliProjectile : MonoBehaviour
{
	private Sprite _sprite;
	private float _scaler;
	private bool _destroy;
	private float _animatedScaler;
	private float _destroyFader;
	public OctoHeliProjectile()
	{
	}
	public virtual void Start()
	{
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = (spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager);
		Vector2 pixelCoord = new Vector2(677f, 228f);
		_sprite = spriteManager.AddSprite(base.gameObject, 1f, (int)pixelCoord.x, (int)pixelCoord.y, 83, 87, false);
		base.transform.localScale = new Vector3(0f, 0f, 1f);
	}
	public virtual void Update()
	{
		Vector3 position = base.transform.position;
		position.x = base.transform.position.x + Time.deltaTime * 4f;
		base.transform.position = position;
		if (!(_scaler >= 1f))
		{
			// It grows from zero scale to 1 in 0.2 s.
			_scaler = Mathf.Min(_scaler + Time.deltaTime * 5f, 1f);
			base.transform.localScale = new Vector3(_scaler, _scaler, 1f);
		}
		else
		{
			// _animatedScaler cycles through 0..2 every 2/3 s. Folding it into a triangle wave
			// makes the scale go from 0.9 to 1.1 and back.
			_animatedScaler = (_animatedScaler + Time.deltaTime * 3f) % 2f;
			if (!(_animatedScaler >= 1f))
			{
				base.transform.localScale = new Vector3(0.9f + _animatedScaler * 0.2f, 0.9f + _animatedScaler * 0.2f, 1f);
			}
			else
			{
				base.transform.localScale = new Vector3(0.9f + (2f - _animatedScaler) * 0.2f, 0.9f + (2f - _animatedScaler) * 0.2f, 1f);
			}
		}
		if (!(base.transform.position.x >= Player.PLAYER_X - 5f))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (_destroy)
		{
			_destroyFader += Time.deltaTime * 5f;
			// Once _destroyFader reaches 1, after 0.2 s, the object is destroyed. Scale and color
			// are still set on that frame, with alpha at or below zero.
			if (!(_destroyFader < 1f))
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
			base.transform.localScale = new Vector3(1f + _destroyFader, 1f + _destroyFader, 1f);
			_sprite.SetColor(new Vector4(1f, 1f, 1f, 1f - _destroyFader));
		}
	}
	public virtual void destroy()
	{
		UnityEngine.Object.Destroy(base.gameObject.GetComponent(typeof(Hazardous)));
		_destroy = true;
	}
	public virtual void OnDestroy()
	{
		if (null != _sprite)
		{
			_sprite.manager.RemoveSprite(_sprite);
		}
	}
}
