/*
 * Destroys its object once it falls five units behind Player.PLAYER_X.
 */
using UnityEngine;

public class FlyingObject : MonoBehaviour
{
	public virtual void Update () 
	{
		if(transform.position.x < Player.PLAYER_X - 5)	
			Destroy(gameObject);
	}
}
