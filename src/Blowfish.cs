/*
 * An object that moves toward a point five units ahead of the player and grows as it falls behind
 * that point. Once it is seven units behind the player, it wraps back to the spawner's X. Start
 * registers its sprite with the scene's sprite manager and picks a random height. Update then
 * works each frame from the shared Player.PLAYER_X. destroy only disables updates, remove frees
 * the sprite and the object, and bossDefeated records the clear and posts achievements.
 */
using System;
using UnityEngine;

[Serializable]
public class Blowfish : MonoBehaviour
{
	private Sprite _sprite;
	private Transform _cam;
	public Blowfish()
	{
	}
	public virtual void Start()
	{
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = (spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager);
		_sprite = spriteManager.AddSprite(base.gameObject, 2.5f, 407, 1380, 237, 207, false);
		// The two calls place the sprite relative to the first registered wave, and the later
		// MoveBehind sets its final order.
		spriteManager.MoveInfrontOf(_sprite, BackgroundHandler._waves[0]);
		spriteManager.MoveBehind(_sprite, BackgroundHandler._waves[0]);
		_cam = Camera.main.transform;
		float y = UnityEngine.Random.Range(-3f, 3f);
		Vector3 position = base.transform.position;
		position.y = y;
		base.transform.position = position;
	}
	public virtual void Update()
	{
		Vector3 position = base.transform.position;
		// Speed is the gap to PLAYER_X + 5, capped at 2 units per second. A gap of 1 moves it at 1
		// unit/s, and once it passes that point the gap goes negative and it drifts backward.
		position.x = base.transform.position.x + Time.deltaTime * Mathf.Min(Player.PLAYER_X + 5f - base.transform.position.x, 2f);
		base.transform.position = position;
		// Scale grows by 0.1 per unit of gap, clamped to 0.5..3: a gap of 0 gives 1, a gap of 10
		// gives 2, and a gap of -5 gives 0.5.
		float scale = Mathf.Clamp(1f + (Player.PLAYER_X + 5f - base.transform.position.x) * 0.1f, 0.5f, 3f);
		base.transform.localScale = new Vector3(scale, scale, 0f);
		base.transform.Rotate(new Vector3(0f, 0f, 4f * Time.deltaTime));
		// When more than 7 units behind the player, it respawns at Spawner.X with a new random
		// height and a slight random tilt.
		if (!(base.transform.position.x >= Player.PLAYER_X - 7f))
		{
			position = base.transform.position;
			position.x = Spawner.X;
			base.transform.position = position;
			position = base.transform.position;
			position.y = UnityEngine.Random.Range(-3f, 3.2f);
			base.transform.position = position;
			base.transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), 1f, 0f));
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
		Player.setClearBoss(1);
		Achievements.postAchievement(Achievements.Ach_BLOWFISH);
		if (Spawner.getBossCountDown())
		{
			Achievements.postAchievement(Achievements.Ach_QUICKDRAW_BLOW);
		}
	}
}
