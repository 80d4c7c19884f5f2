/*
 * Pooled gull or bat sprite. Start creates the sprite and its three animations, puts it behind the
 * shared backdrop tile and deactivates the object. activate reuses an inactive gull at a given
 * position, and Update retires the gull once it is 5 units behind the player.
 */
using UnityEngine;

[System.Serializable]
public class Gull : MonoBehaviour {
	private Sprite _sprite;
	public bool _bat = false;
	
	private Vector2 _smallDimensions;
	private Vector2 _bigDimensions;
	
	public void Start () {
		GameObject spriteManager = GameObject.Find (" SpriteManager");
		SpriteManager linkedSpriteManager = spriteManager.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_sprite = linkedSpriteManager.AddSprite(gameObject,2.6125f, 1.9f, 0,247,77,56, false);
		// Integer Random.Range excludes its upper bound, so each animation gets 0 to 4 added,
		// which varies between gulls.
		_sprite.AddAnimation("bat",Player.BAT_ANIMATION,40+UnityEngine.Random.Range(0,5),-1);
		_sprite.AddAnimation("big",Player.BIG_BIRDIE_ANIMATION,8+UnityEngine.Random.Range(0,5),-1);
		_sprite.AddAnimation("normal",Player.BIRDIE_ANIMATION,8+UnityEngine.Random.Range(0,5),-1);
		
		_smallDimensions = linkedSpriteManager.PixelSpaceToUVSpace(new Vector2(77,56));
		_bigDimensions = linkedSpriteManager.PixelSpaceToUVSpace(new Vector2(101,76));
		
		linkedSpriteManager.MoveBehind(_sprite,GameOver._bgSprite);
		
		destroy();
	}
	
	public bool activate(Vector3 pos, bool bat) {
		// Returns false for a gull already in use, so callers can tell a busy gull from a free
		// one.
		if (gameObject.active)
			return false;
		
		gameObject.active = true;
		
		transform.position = pos;
		
		_sprite.hidden = false;
		
		if (bat) {
			_sprite.PlayAnim("bat");
			_sprite.SetSizeXY(2.6125f,1.9f);
			_sprite.uvDimensions = _smallDimensions;
		} else if (Random.value >= 0.9f) {
			_sprite.PlayAnim("big");
			_sprite.SetSizeXY(2.8875f,2.1f);
			_sprite.uvDimensions = _bigDimensions;
		} else {
			_sprite.PlayAnim("normal");
			_sprite.SetSizeXY(2.6125f,1.9f);
			_sprite.uvDimensions = _smallDimensions;
		}
		
		_sprite.StepAnim(Random.value);
		
		return true;
	}
	
	public void destroy() {
		if (_sprite==null)
			return;
		_sprite.hidden = true;
		gameObject.active = false;
	}
	
	public void Update () {
		if (transform.position.x < Player.PLAYER_X - 5)
			destroy();
	}
}
