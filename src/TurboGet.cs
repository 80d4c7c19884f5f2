/*
 * A pickup whose live instances are counted in the static QUANTITY, which Start increments and
 * OnDestroy decrements. It moves along its initial up direction with a speed that starts at -15
 * and rises by 100 per second. It first moves backward for 0.15 s and then forward. It moves only
 * on frames where Player.REAL_DELTA_X is nonzero, and it is destroyed below y = -15.
 */
using System;
using UnityEngine;

[Serializable]
public class TurboGet : MonoBehaviour
{
	public float _scale;
	private float _spd;
	private Sprite _sprite;
	private Vector3 _dir;
	public static int QUANTITY;
	public TurboGet()
	{
		_scale = 1f;
		_spd = -15f;
	}
	public virtual void Start()
	{
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		SpriteManager spriteManager = (spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager);
		_sprite = spriteManager.AddSprite(base.gameObject, 2f * _scale, 430, 280, 143, 143, false);
		_dir = base.transform.up;
		QUANTITY++;
	}
	public virtual void Update()
	{
		_spd += Time.deltaTime * 100f;
		// Frames where REAL_DELTA_X is zero freeze it in place and stop its spin, but _spd keeps
		// rising.
		if (Player.REAL_DELTA_X != 0f)
		{
			Vector3 position = base.transform.position;
			position.x = base.transform.position.x + (Player.REAL_DELTA_X + _dir.x * Time.deltaTime * _spd);
			base.transform.position = position;
			position = base.transform.position;
			position.y = base.transform.position.y + _dir.y * Time.deltaTime * _spd;
			base.transform.position = position;
			base.transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * 500f));
		}
		if (!(base.transform.position.y >= -15f))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	/// <summary>
	/// This hides the sprite and deactivates the object without destroying it, so QUANTITY is not
	/// decremented here.
	/// </summary>
	public virtual void inActivate()
	{
		base.gameObject.active = false;
		_sprite.hidden = true;
	}
	public virtual void OnDestroy()
	{
		QUANTITY--;
		if (null != _sprite)
		{
			_sprite.manager.RemoveSprite(_sprite);
		}
	}
}
