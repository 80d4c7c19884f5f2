/*
 * Draws _count copies of one atlas frame side by side, centred on the object, and scrolls the
 * object at _speed. The offset wraps within one sprite width, so the row looks endless. The colour
 * can be set before or after Start.
 */
using System;
using UnityEngine;

[Serializable]
public class LoopedSprite : MonoBehaviour {

	public Vector2 _frameLowerLeftCorner;
	public Vector2 _frameSize;
	public float _spriteSize;
	public int _count;
	public float _speed;
	private Sprite[] _sprites;
	private Color _color;
	private float _startX;

	public LoopedSprite () {
		_color = Color.white;
	}

	public virtual void Start () {
		SpriteManager spriteManager = GameObject.Find(" SpriteManager").GetComponent("LinkedSpriteManager") as SpriteManager;
		_sprites = new Sprite[_count];
		for (int i = 0; i < _count; i++) {
			_sprites[i] = spriteManager.AddSprite(gameObject, _spriteSize, (int)_frameLowerLeftCorner.x, (int)_frameLowerLeftCorner.y, (int)_frameSize.x, (int)_frameSize.y, false);
			// With 12 copies of size 2, the offsets run from -11 to +11 in steps of 2.
			_sprites[i].SetOffset(new Vector3((i - (_count - 1) * 0.5f) * _spriteSize, 0, 0));
			_sprites[i].SetColor(_color);
		}
		_startX = transform.localPosition.x;
	}

	public virtual void Update () {
		Vector3 position = transform.localPosition;
		position.x += _speed * Time.deltaTime;
		// With speed -1 and size 2, x drifts to startX - 2 and then jumps back by 2, so the
		// identical copies hide the jump.
		if (position.x - _startX >= _spriteSize)
			position.x -= _spriteSize;
		else if (position.x - _startX <= -_spriteSize)
			position.x += _spriteSize;
		transform.localPosition = position;
	}

	public virtual void setColor (Color color) {
		_color = color;
		// Before Start only the colour is stored, and Start applies it to the new sprites.
		if (_sprites == null)
			return;
		for (int i = 0; i < _sprites.Length; i++)
			_sprites[i].SetColor(color);
	}
}
