/*
 * A spinning, growing hurt flash that shifts its x by Player.REAL_DELTA_X each frame and fades
 * out. _timeScale sets its life: a value of 2 gives 0.5 seconds before it destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class HurtEffect : SimpleSpriteLoader {
	private float _timer = 0.0f;
	
	public float _timeScale;
	
	public void Update () {
		_timer += Time.deltaTime * _timeScale;
		
		Vector3 position = transform.position;
		position.x = transform.position.x + Player.REAL_DELTA_X;
		transform.position = position;
		
		transform.Rotate (new Vector3 (0, 0, Time.deltaTime * -200));
		Vector3 scale = transform.localScale;
		scale.x = transform.localScale.x + Time.deltaTime * 2;
		transform.localScale = scale;
		// Copies the new x scale into y so the effect stays square.
		scale = transform.localScale;
		scale.y = transform.localScale.x;
		transform.localScale = scale;
		
		_sprite.SetColor(new Vector4(1,1,1,1-_timer));
		
		if (_timer>=1)
			Destroy(gameObject);
	}
}
