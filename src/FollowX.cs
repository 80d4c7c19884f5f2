/*
 * Moves the object rightward so that it stays _offset ahead of _target and never moves it back
 * left. It widens _offset for screens wider than 16.5 world units.
 */
using UnityEngine;

public class FollowX 		 : MonoBehaviour
{
	public Transform 		_target;
	public float 			_offset;
	
	float					_realOffset;
	
	public static float				_halfScreenWidth;
	
	public virtual void Awake()
	{
		float camWidth = 16.5f;
		// Doubles the world x of the screen's right edge to get the width, and publishes half of
		// it for Cloud.
		float screenWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x*2;
		_halfScreenWidth = screenWidth*.5f;
		
		// Splits the extra width evenly, so a 20 unit screen adds 1.75 to the offset.
		_offset += (screenWidth - camWidth)*.5f;
	}

	public virtual void LateUpdate () 
	{	
		if(_target)
		{
			if(_target.position.x > transform.position.x - _offset)
			{
				float x =_target.position.x + _offset;
				transform.position = new Vector3(x,transform.position.y,transform.position.z);
			}
		}
	}
}
