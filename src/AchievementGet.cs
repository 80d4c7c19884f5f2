/*
 * Animates a popup sprite announcing an earned achievement. Start registers the sprite with the
 * sprite manager and hides the object. show() plays its sound, reactivates it and resets the
 * timer. Update runs a half-second spin-in, a hold until four seconds, then a half-second
 * grow-and-fade before stop() hides it again, while the popup follows the camera's horizontal
 * drift and sits a fixed offset below it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AchievementGet : UnityEngine.MonoBehaviour
{
	public Sprite _sprite;
	private float _timer;
	private float _y;
	private bool _once;
	public AchievementGet()
	{
		_y = -4.8f;
	}
	
	public virtual void Start ()
	{
		GameObject sMan = GameObject.Find(" SpriteManager");
		SpriteManager s = (sMan.GetComponent("LinkedSpriteManager") as SpriteManager);
		_sprite = s.AddSprite(gameObject, 1.5f, 771, 244, 105, 105, false);
		s.MoveInfrontOf(_sprite, BackgroundHandler._waves[0]);
		this.stop();
	}
	
	public virtual void LateUpdate ()
	{
		if(!_once)
		{
			_once = true;
			// The first LateUpdate after show() snaps the popup to the camera.
			transform.position = Camera.main.transform.position+new Vector3(3,10,10);
		}
	}
	
	public virtual void show ()
	{
		this.audio.Play();
		this.gameObject.active = true;
		_once = false;
		_timer = 0;
		_sprite.SetColor(Color.white);
	}
	
	public virtual void Update ()
	{
		float dur;
		Vector3 pos = transform.position;
		pos.x = pos.x+Player.REAL_DELTA_X;
		transform.position = pos;
		_timer = _timer+Time.deltaTime;
		dur = 4f;
		if(_timer<0.5f)
		{
			// Grows from 0 to 1 over 0.5 s while spinning; at 0.25 s the scale is 0.5 and the
			// angle 360°.
			transform.localScale = new Vector3(_timer*2, _timer*2, 1);
			transform.rotation = Quaternion.Euler(0, 0, _timer*360*4);
		}
		else if(_timer<dur)
		{
			transform.localScale = Vector3.one;
			transform.rotation = Quaternion.identity;
		}
		else if(_timer<dur+0.5f)
		{
			// At 4.25 s the scale is 1.5 and alpha 0.5.
			transform.localScale = new Vector3(1+(_timer-dur)*2, 1+(_timer-dur)*2, 1);
			_sprite.SetColor(new Vector4(1f, 1f, 1f, 1-(_timer-dur)*2));
		}
		else
		{
			this.stop();
		}
		pos = transform.position;
		pos.y = Camera.main.transform.position.y+_y;
		transform.position = pos;
	}
	
	public virtual void stop ()
	{
		Vector3 pos = transform.position;
		pos.y = 10;
		transform.position = pos;
		this.gameObject.active = false;
	}
	
	public virtual void OnDestroy ()
	{
		if(_sprite != null)
		_sprite.manager.RemoveSprite(_sprite);
	}
}
