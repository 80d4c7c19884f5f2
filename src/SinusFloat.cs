/*
 * Bobs its object vertically around its Start y, scaled by _floatScale, reading
 * SinusLookup._values, which must hold at least 100 entries before the first Update.
 */
using System;
using UnityEngine;

[Serializable]
public class SinusFloat : MonoBehaviour {

	#region Variables

	private float _stepsPerRadian;
	private float _timer;
	private float _startY;
	public float _speed;
	public float _floatScale;
	public float _startOffset;
	
	#endregion
	
	#region Constructor

	public SinusFloat () {
		_stepsPerRadian = 15.915494f;
		_speed = 4;
		_floatScale = 30;
	}

	#endregion
	
	#region Standard Unity methods
	
	public virtual void Start () {
		_startY = transform.position.y;
		_timer = 100 * _startOffset;
	}
	
	public virtual void Update () {
		// _timer indexes the 100-entry table; steps per radian match 100 entries over 2π, so
		// _speed is in radians per second.
		_timer = (_timer + Time.deltaTime * _speed * _stepsPerRadian) % 100;

		float rot = SinusLookup._values[Mathf.FloorToInt(_timer)] * _floatScale;
		
		float nY = (_startY + rot);
		
		Vector3 pos = transform.position;
		pos.y = nY;
		transform.position = pos;
	}

	#endregion
}
