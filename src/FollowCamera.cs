/*
 * Keeps the object at its starting height plus the camera's height minus _offset, applied in
 * LateUpdate after the frame's Update moves.
 */
using UnityEngine;

public class FollowCamera 		 : MonoBehaviour
{	
	public float			_offset = 0.183f;
	
	private float			_initY;
	private Transform		_cam;
	
	
	public virtual void Start()
	{
		_initY = transform.position.y;
		_cam = Camera.main.transform;
	}
		
	public virtual void LateUpdate()
	{
		// Starting y 2 with camera y 1 gives 2.817.
		float y = _initY + (_cam.position.y - _offset);
		transform.position = new Vector3(transform.position.x,y,transform.position.z);
	}
}
