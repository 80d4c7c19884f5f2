/*
 * A barrel pickup with a glow sprite and a barrel sprite, both ordered behind GameOver._bgSprite.
 * A player touch while alive sends onBonusEnter with this object. The glow spins at 200 degrees
 * per second. Once the pickup is 5 units behind the player it resets the in-a-row barrel count and
 * parks itself.
 */
using UnityEngine;

public class Bonus 				 : MonoBehaviour
{
	public Transform		_glowObject;
	public Transform		_barrelObject;
	
	Sprite 					_barrelSprite;
	Sprite					_glowSprite;
	
	
	public virtual void Awake () 
	{
		GameObject obj = GameObject.Find( " SpriteManager" );
		SpriteManager spriteManager = obj.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		_glowSprite = spriteManager.AddSprite( _glowObject.gameObject, 2.1f, 288,278,143,143,false);
		_barrelSprite = spriteManager.AddSprite( _barrelObject.gameObject, 1, 230, 230,57,90,false);
		
		spriteManager.MoveBehind(_glowSprite,GameOver._bgSprite);
		spriteManager.MoveBehind(_barrelSprite,GameOver._bgSprite);

	}
	
	public virtual void OnTriggerEnter( Collider other  )
	{
		if( other.gameObject.CompareTag( "Player" ) && Player.IS_ALIVE )
			other.gameObject.SendMessage("onBonusEnter", gameObject);

	}
	
	public virtual void Update () 
	{
		if(transform.position.x < Player.PLAYER_X - 5)	
		{
			// Letting a barrel pass uncollected breaks the collection streak.
			Player.BARRELS_COLLECTED_IN_A_ROW = 0;
			destroy();
		}

		_glowObject.Rotate(new Vector3(0,0,Time.deltaTime*200));
	}

	public virtual void destroy()
	{
		// Parks the object at height 10 before deactivating it.
		transform.position = new Vector3(transform.position.x,10,transform.position.z);
		gameObject.active = false;
	}
}
