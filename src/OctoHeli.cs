/*
 * An object that alternates between a hovering phase and a leaving phase, switched by
 * _floatingTimer. While hovering, it follows the player's X motion, bobs between two heights and
 * fires _projectile every 1.4 seconds while the player is alive. When the timer runs out, it
 * decelerates and falls away to the left. init puts it back into the hovering phase once it is 24
 * units behind the player. Trigger contacts with Respawn-tagged objects are sent destroy only
 * during the leaving phase.
 */
using System;
using UnityEngine;

[Serializable]
public class OctoHeli : MonoBehaviour
{
	public Transform _projectile;
	private Sprite _sprite;
	private int _dir;
	private float _shootingTimer;
	private float _floatingTimer;
	private float _speed;
	public OctoHeli()
	{
		_dir = 1;
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		// Respawn-tagged contacts are told to destroy only once hovering has ended.
		if (!(_floatingTimer > 0f) && other.gameObject.CompareTag("Respawn"))
		{
			other.gameObject.SendMessage("destroy");
		}
	}
	public virtual void Start()
	{
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = (spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager);
		Vector2 pixelCoord = new Vector2(1f, 1763f);
		_sprite = spriteManager.AddSprite(base.gameObject, 5f, (int)pixelCoord.x, (int)pixelCoord.y, 380, 236, false);
		_sprite.AddAnimation("spinning", 3, 20f, -1);
		_sprite.PlayAnim("spinning");
		spriteManager.MoveInfrontOf(_sprite, BackgroundHandler._waves[0]);
		spriteManager.MoveBehind(_sprite, BackgroundHandler._waves[0]);
		init();
	}
	public virtual void init()
	{
		_speed = 4f;
		Vector3 position = base.transform.position;
		position.x = Player.PLAYER_X + 10f;
		base.transform.position = position;
		position = base.transform.position;
		position.y = -5f;
		base.transform.position = position;
		_dir = 1;
		// Each hover lasts a random 2 to 5 seconds.
		_floatingTimer = 2f + UnityEngine.Random.Range(0f, 3f);
		base.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
	}
	public virtual void Update()
	{
		Vector3 position;
		if (!(_floatingTimer <= 0f))
		{
			_floatingTimer -= Time.deltaTime;
			_shootingTimer += Time.deltaTime;
			// In turbo it also drifts left at 4 units/s, on top of following the player's X
			// motion.
			if (Player.IS_TURBO)
			{
				position = base.transform.position;
				position.x = base.transform.position.x - Time.deltaTime * 4f;
				base.transform.position = position;
			}
			position = base.transform.position;
			// Adding REAL_DELTA_X keeps it at a fixed offset from the player's movement.
			position.x = base.transform.position.x + Player.REAL_DELTA_X;
			base.transform.position = position;
			position = base.transform.position;
			position.y = base.transform.position.y + _dir * Time.deltaTime * 6f;
			base.transform.position = position;
			base.transform.Rotate(new Vector3(0f, 0f, _dir * Time.deltaTime * -20f));
			// Direction flips below -2.8 and above 3.5, so height bounces within that band,
			// overshooting by at most one frame's 6 × deltaTime step.
			if (!(base.transform.position.y >= -2.8f))
			{
				_dir = 1;
			}
			else if (!(base.transform.position.y <= 3.5f))
			{
				_dir = -1;
			}
			// The timer resets only when a shot fires, so while the player is dead it keeps
			// accumulating and a shot fires on the first frame the player is alive again.
			if (!(_shootingTimer <= 1.4f) && Player.IS_ALIVE)
			{
				_shootingTimer = 0f;
				UnityEngine.Object.Instantiate(_projectile, base.transform.position + new Vector3(-1f, 0f, 0f), Quaternion.identity);
			}
		}
		else
		{
			// Speed starts at 4 and loses 20 per second, so after 0.2 s it reverses and
			// accelerates leftward relative to the player.
			_speed -= Time.deltaTime * 20f;
			position = base.transform.position;
			position.x = base.transform.position.x + (Player.REAL_DELTA_X + _speed * Time.deltaTime);
			base.transform.position = position;
			base.transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * 30f));
			if (!(base.transform.position.x >= Player.PLAYER_X - 24f))
			{
				// init restores speed, position, direction and a fresh hover duration, restarting
				// the hovering phase at PLAYER_X + 10.
				init();
			}
		}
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
		Player.setClearBoss(3);
		Achievements.postAchievement(Achievements.Ach_OCTOHELI);
		if (Spawner.getBossCountDown())
		{
			Achievements.postAchievement(Achievements.Ach_QUICKDRAW_OCTO);
		}
	}
}
