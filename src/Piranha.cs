/*
 * Animates a leaping fish that trails the player in one of two modes chosen by _catchingUp.
 * Normally it drifts with the player, falls, and bounces off a floor. Lagging five units behind
 * switches it to a fast forward rush that holds behind the player for one second. The rush ends
 * past the spawner's X, and bouncing resumes at a random height.
 */
using UnityEngine;

public class Piranha : MonoBehaviour {
	
	private Sprite _sprite;
	
	/// <summary>
	/// Seconds left in which a rushing fish is held at most two units behind the player.
	/// </summary>
	private float _anticipation = 0;
	private bool _catchingUp = false;
	
	private float _ySpeed = 0;
	
	private Vector2 _openMouthCoords;
	
	// Use this for initialization
	public virtual void Start () {
		GameObject spriteManagerObject = GameObject.Find(" SpriteManager");
		var spriteManager = spriteManagerObject.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		var closedMouthPixelCoords = new Vector2(1, 1353);
		
		_sprite = spriteManager.AddSprite(gameObject, 2.5f, (int) closedMouthPixelCoords.x, (int) closedMouthPixelCoords.y, 201, 183, false);
		
		_sprite.AddAnimation("biting", 2, 16, -1);
		
		_sprite.PlayAnim("biting");
		
		_openMouthCoords = spriteManager.PixelCoordToUVCoord(closedMouthPixelCoords);
		
		spriteManager.MoveInfrontOf(_sprite, BackgroundHandler._waves[0]);
		spriteManager.MoveBehind(_sprite, BackgroundHandler._waves[0]);
		
		Vector3 position = transform.position;
		position.y = -3.5f;
		transform.position = position;
	}
	
	// Update is called once per frame
	public virtual void LateUpdate () {
		Vector3 position;
		if (_catchingUp) {
			if (transform.position.x > Spawner.X) {
				
				audio.pitch = 1;
				_catchingUp = false;
				position = transform.position;
				position.y = Random.Range(-3.5f, 7.0f);
				transform.position = position;
				
				_ySpeed = 0;
				transform.rotation = Quaternion.identity;
			} 
			_anticipation -= Time.deltaTime;
			
			position = transform.position;
			position.x += Time.deltaTime * 40;
			transform.position = position;
			
			
			if (_anticipation > 0) {
				
				position = transform.position;
				position.x = Mathf.Min(transform.position.x, Player.PLAYER_X - 2);
				transform.position = position;
				
			}
			
		} else {
			if (transform.position.x < Player.PLAYER_X - 5) {
				
				_anticipation = 1.0f;
				_catchingUp = true;
			
				position = transform.position;
				position.y = -3.5f;
				transform.position = position;
				
				audio.pitch = 1.1f;
				audio.Play();
				
				_sprite.PlayAnim("biting");
				
				transform.rotation = Quaternion.identity;
				transform.Rotate(new Vector3(0f, 180f, 0f));
			} 
			position = transform.position;
			// Follows the player's per-frame horizontal movement but slips back 5.8 units per
			// second, which eventually triggers the rush.
			position.x += Player.REAL_DELTA_X - Time.deltaTime * 5.8f;
			transform.position = position;
			
			float old_ySpeed = _ySpeed;
			_ySpeed -= Time.deltaTime * 8;
			
			position = transform.position;
			position.y += _ySpeed * Time.deltaTime;
			transform.position = position;
			
			// Bouncing at 12 against a pull of 8 peaks after 1.5 s, 9 units up at y 4.2.
			if (transform.position.y < -4.8f) {
				position = transform.position;
				position.y = -4.8f;
				transform.position = position;
				_ySpeed = 12;
				
				_sprite.PauseAnim();
				_sprite.lowerLeftUV = _openMouthCoords;
				audio.Stop();
			
				transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(1, 0.3f, 0));
		
			}
			
			// Speed changed sign this frame, meaning the apex was passed, so the biting animation
			// and sound resume.
			if (old_ySpeed >= 0 && _ySpeed < 0) {
				_sprite.PlayAnim("biting");
				audio.Play();
			}
			
			if (_ySpeed < 4) {
				// Tilts at 160 degrees per second once the rise slows below 4, stopping when z
				// enters the 90 to 250 degree range.
				if (transform.rotation.eulerAngles.z < 90 || transform.rotation.eulerAngles.z > 250) {
					
					transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * 160));
				}
			}
		}
	}
	
	public virtual void destroy () {
		enabled = false;
	}
	
	/// <summary>
	/// Unlike destroy, which only stops updates, this frees the sprite and destroys the object.
	/// </summary>
	public virtual void remove () {
		_sprite.manager.RemoveSprite(_sprite);
		Destroy(gameObject);
	}
	
	public virtual void bossDefeated () {
		Player.setClearBoss(0);
		Achievements.postAchievement (Achievements.Ach_SHARK);
		// Posted only when the spawner's boss countdown check returns true.
		if (Spawner.getBossCountDown ())
			Achievements.postAchievement (Achievements.Ach_QUICKDRAW_SHARK);		
	}
}
