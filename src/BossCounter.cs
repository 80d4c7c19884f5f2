/*
 * Grows a bar sprite's x scale toward the target set by setScale at one unit per second. It snaps
 * straight to the target when it reaches it or the target is smaller, and zeroes the target while
 * the player is dead.
 */
using UnityEngine;

public class BossCounter 					 : MonoBehaviour
{
	Sprite 			_sprite;
	float			_targetScale;

	// Use this for initialization
	public virtual void Start () 
	{
	
		GameObject obj = GameObject.Find( " SpriteManager" );
		SpriteManager spriteManager = obj.GetComponent("LinkedSpriteManager") as SpriteManager;
	
		_sprite = spriteManager.AddSprite(gameObject, 6,0.2f,956,2029,62,22,false);
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// With target 0.5, scale 0.49 grows to about 0.51, and on the next frame the else branch
		// snaps it to 0.5.
		if(_targetScale > transform.localScale.x)
		{
			float x = transform.localScale.x + Time.deltaTime;
			transform.localScale = new Vector3(x,transform.localScale.y,transform.localScale.z);
		}
		else
		{
			float x = _targetScale;
			transform.localScale = new Vector3(x,transform.localScale.y,transform.localScale.z);
		}
		
		if(!Player.IS_ALIVE)
			setScale(0);
	}

	public virtual void setScale(float scale)
	{
		_targetScale = scale;
	}
}
