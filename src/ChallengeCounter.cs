/*
 * Pops up a number that drifts along a given direction, follows the player's horizontal movement,
 * spins, and shrinks to nothing over _showTime seconds before deactivating itself. show restarts
 * the animation and reverses the spin direction on each call, so consecutive pops turn opposite
 * ways.
 */
using UnityEngine;

[System.Serializable]
public class ChallengeCounter : MonoBehaviour 
{
	public TextMesh				_textMesh;

	Vector3						_dir;
	
	public float				_rotSpeed;
	public float				_moveSpeed;

	public float				_showTime;
	float						_timer;

	float						_initScale;

	public virtual void Awake ()
	{
		_initScale = transform.localScale.x;
	}
	
	public virtual void show(Vector3 pos,Vector3 direction,int value)
	{
		gameObject.active = true;
		transform.position = pos;
		transform.rotation = Quaternion.identity;
		
		_textMesh.text = value.ToString();


		_dir = direction; 
		_timer = 0;
		// The sign flips on every show, which alternates the spin direction between pops.
		_rotSpeed*= -1;
	}
	
	public virtual void Update () 
	{
		transform.position = transform.position +  _dir*Time.deltaTime*_moveSpeed;
		
		float x = transform.position.x + Player.REAL_DELTA_X;
		
		transform.position = new Vector3(x,transform.position.y,transform.position.z);
		transform.Rotate(new Vector3(0,0,_rotSpeed*Time.deltaTime));

		
		_timer += Time.deltaTime;
		// Both axes use the starting x scale, so at half of _showTime the text is half size in x
		// and y.
		x = (1-_timer/_showTime)*_initScale;
		
		
		transform.localScale = new Vector3(transform.localScale.x,x,transform.localScale.z);
		float z = (1-_timer/_showTime)*_initScale;
		
		transform.localScale = new Vector3(z,transform.localScale.y,transform.localScale.z);
		
		if(_timer >= _showTime)
			gameObject.active = false;
	}
}
