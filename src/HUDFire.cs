/*
 * Draws the fire behind the HUD bar. toggleFire(true) shows it at full opacity with a vertical
 * scale of 1.5. Once burning stops, Update fades it out over half a second while its scale shrinks
 * from 3 to 1. getFire flashes it the same way without setting burning.
 */
using UnityEngine;

[System.Serializable]
public class HUDFire : MonoBehaviour {
	private Sprite _sprite;
	
	private float _fader = 0.0f;
	private bool _burning = false;
	
	public void Start () {
		GameObject spriteManager = GameObject.Find (" SpriteManager");
		SpriteManager linkedSpriteManager = spriteManager.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		Vector2 pixelCoord = new Vector2(515,1157);
		_sprite = linkedSpriteManager.AddSprite(gameObject,3.75f,(int)pixelCoord.x,(int)pixelCoord.y,261,129, false);
		_sprite.AddAnimation("burning",3,16,-1);
		_sprite.PlayAnim("burning");
		_sprite.SetOffset(new Vector3(0.1f,0.875f,0));
		_sprite.hidden = true;
		
		BarGui.setFireSpriteBehindBarSprite(_sprite);
	}
	
	public void toggleFire(bool on) {
		// Turning off fire that is not burning does nothing, so no fade restarts.
		if (_burning == false && on==false)
			return;
		if (on) {
			_sprite.hidden = false;	
			_sprite.SetColor(new Vector4(1,1,1,1));
			Vector3 scale = transform.localScale;
			scale.y = 1.5f;
			transform.localScale = scale;
		}
		_burning = on;
		_fader = 1;
	}
	
	public void getFire() {
		_sprite.hidden = false;
		_sprite.SetColor(new Vector4(1,1,1,1));
		_fader = 1;
	}

	public void Update () {
		if (_sprite.hidden)
			return;
		if (!_burning) {
			// At _fader 0.5, a quarter second in, alpha is 0.5 and the y scale is 2.
			_fader -= Time.deltaTime * 2;
			_sprite.SetColor(new Vector4(1,1,1,_fader));
			Vector3 scale = transform.localScale;
			scale.y = 1 + _fader * 2;
			transform.localScale = scale;
			if (_fader <= 0)
				_sprite.hidden = true;
		}
	}
	
	public void setFireSpriteBehindBarSprite(Sprite bar) {
		_sprite.manager.MoveBehind(_sprite,bar);
	}
}
