/*
 * Drifts a cloud sprite, kept at the back of the sprite order, rightward at a random 0.3 to 3.3
 * units per second, and wraps it around the camera's view. In turbo it also moves left at 10 units
 * per second, so it can leave on either side. Each wrap draws a new speed.
 */
using UnityEngine;

public class Cloud 				 : MonoBehaviour
{
	float 				_speed;
	Transform			_cam;
	public bool			_smallOne;
	public float		_startY;

	float				_halfWidth;

	public virtual void Start () 
	{
		// Takes the static width that FollowX.Awake computes before Start runs.
		_halfWidth =FollowX._halfScreenWidth;
		
		_startY = transform.position.y;
		
		GameObject obj = GameObject.Find( " SpriteManager" );
		SpriteManager spriteManager = obj.GetComponent("LinkedSpriteManager") as SpriteManager;
		
		Sprite sprite;
		if(_smallOne)
			sprite = spriteManager.AddSprite( this.gameObject, 4, 783+1000,323,261,148,true);
		else
 			sprite = spriteManager.AddSprite( this.gameObject, 8, 36+1000, 336, 735,334,true);
					
		spriteManager.MoveToBack(sprite);
		
		setSpeed();
		
		_cam = Camera.main.transform;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		float x = transform.position.x + _speed*Time.deltaTime;
		transform.position = new Vector3(x,transform.position.y,transform.position.z);


		if(Player.IS_TURBO)
			transform.position = new Vector3(transform.position.x - Time.deltaTime*10,transform.position.y,transform.position.z);
	
		if(transform.position.x < _cam.position.x - _halfWidth - 3.75f)
		{
			// A cloud leaving 3.75 units past the left edge comes back 3.75 past the right edge.
			float newX = _cam.position.x + _halfWidth + 3.75f;
			transform.position = new Vector3(newX,transform.position.y,transform.position.z);
			setSpeed();
		}
		else
		{
			// The 4.75 margin is wider than the 3.75 used when wrapping, so a cloud just placed on
			// either side is not caught by the opposite test on the next frame.
			if(transform.position.x > _cam.position.x + _halfWidth + 4.75f)
			{
				setSpeed();
				float newX = _cam.position.x - _halfWidth - 3.75f;
				transform.position = new Vector3(newX,transform.position.y,transform.position.z);
			}
		}
	}
	
	public virtual void setSpeed()
	{
		_speed = (0.3f + Random.value*3f);
	}
}
