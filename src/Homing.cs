/*
 * An object that enters from below, eleven units ahead of the player, moves right at its own speed
 * and eases its height toward a target. Until _homingTimer reaches 8, the target follows PLAYER_Y.
 * After that the target is frozen while the object brakes and animates. Once it falls 24 units
 * behind the player, it is reset to the same start position, speed and timer that Start uses.
 * bossDefeated records the clear and posts its achievements.
 */
using System;
using UnityEngine;

[Serializable]
public class Homing : MonoBehaviour
{
	private Sprite _sprite;
	private float _targetY;
	private float _homingTimer;
	private float _speed;
	public Homing()
	{
	}
	public virtual void Start()
	{
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = (spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager);
		Vector2 pixelCoord = new Vector2(1f, 1519f);
		_sprite = spriteManager.AddSprite(base.gameObject, 2.8f, (int)pixelCoord.x, (int)pixelCoord.y, 216, 146, false);
		_sprite.AddAnimation("spinning", 5, 10f, -1);
		_sprite.PlayAnim("spinning");
		spriteManager.MoveInfrontOf(_sprite, BackgroundHandler._waves[0]);
		spriteManager.MoveBehind(_sprite, BackgroundHandler._waves[0]);
		Vector3 position = base.transform.position;
		position.x = Player.PLAYER_X + 11f;
		base.transform.position = position;
		position = base.transform.position;
		position.y = -5f;
		base.transform.position = position;
		_speed = 4f;
	}
	public virtual void Update()
	{
		// The timer advances by Player.REAL_DELTA_X rather than by elapsed time, so it stays put
		// on frames where that value is zero.
		_homingTimer += Player.REAL_DELTA_X;
		Vector3 position = base.transform.position;
		position.x = base.transform.position.x + Time.deltaTime * _speed;
		base.transform.position = position;
		if (!(base.transform.position.x >= Player.PLAYER_X - 24f))
		{
			position = base.transform.position;
			position.x = Player.PLAYER_X + 11f;
			base.transform.position = position;
			position = base.transform.position;
			position.y = -5f;
			base.transform.position = position;
			_speed = 4f;
			_homingTimer = 0f;
		}
		// Before 8 it keeps retargeting the player's height. Afterwards _targetY holds its last
		// value and speed drops by 8 units/s each second, so after half a second it is negative
		// and the object slides back behind the player.
		if (!(_homingTimer >= 8f))
		{
			_targetY = Player.PLAYER_Y;
		}
		else
		{
			_speed -= Time.deltaTime * 8f;
			_sprite.StepAnim(Time.deltaTime);
		}
		position = base.transform.position;
		// This is exponential easing: each frame closes 5 × deltaTime of the remaining gap, which
		// at 60 fps is about 8% of it.
		position.y = base.transform.position.y + (_targetY - base.transform.position.y) * Time.deltaTime * 5f;
		base.transform.position = position;
	}
	public virtual void destroy()
	{
		this.enabled = false;
	}
	public virtual void remove()
	{
		_sprite.manager.RemoveSprite(_sprite);
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public virtual void bossDefeated()
	{
		Player.setClearBoss(2);
		Achievements.postAchievement(Achievements.Ach_HOMINGHERMITS);
		if (Spawner.getBossCountDown())
		{
			Achievements.postAchievement(Achievements.Ach_QUICKDRAW_HOMING);
		}
	}
}
