/*
 * Runs a boss's two exits, fed by the "boss" message. When killed through destroy, it spawns a
 * death sound, constructs MessageBoss(false) and flies up and right until it is past Spawner.X +
 * 1. When told the boss is off before being killed, it drops below the camera instead and loses
 * its Hazardous component. Both paths end by sending remove.
 */
using UnityEngine;

public class Boss 			 : MonoBehaviour
{
	bool				_destroy;
	bool				_flee;

	public GameObject	_dieSound;

	public virtual void Start () 
	{
		Messenger.instance.Listen("boss",this);
	}
	
	public virtual void _Boss(MessageBoss message)
	{
		if(message._on == false && !_destroy)
		{
			// _flee is set before destroy is sent, so destroy's guard skips the death sound and
			// kill path.
			_flee = true;
			gameObject.SendMessage("destroy");
			Destroy(gameObject.GetComponent(typeof(Hazardous)));
		}
	}

	public virtual void destroy()
	{
		if(!_flee)
		{
			Instantiate(_dieSound,Vector3.zero,Quaternion.identity);
			
			// Set before the boss-off message is built, so _Boss ignores that message rather than
			// switching to fleeing.
			_destroy = true;
			
			new MessageBoss(false);
		}
	}

	// Update is called once per frame
	public virtual void Update () 
	{
		if(_flee)
		{
			transform.position = transform.position + new Vector3(Player.REAL_DELTA_X,-Time.deltaTime*10,0);

			if(transform.position.y < Camera.main.transform.position.y - 6 )
				gameObject.SendMessage("remove");

		}
		else if(_destroy)
		{

			// Flies at 40 units per second in x and 5 in y.
			transform.position = transform.position + new Vector3(4,0.5f,0)*Time.deltaTime*10;
			
			if(transform.position.x > Spawner.X + 1)
				gameObject.SendMessage("remove");
		}
	}
}
