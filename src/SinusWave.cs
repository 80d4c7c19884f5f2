/*
 * Rocks its object about z using SinusLookup._values scaled by _rotationScale, at a speed that
 * shake raises and Update decays back to _normalSpeed.
 */
using System;
using UnityEngine;

[Serializable]
public class SinusWave : MonoBehaviour {
	
	#region Variables
	
	private float _stepsPerRadian;
	private float _timer;
	public float _normalSpeed;
	public float _shakeSpeed;
	private float _speed;
	public float _rotationScale;
	public float _startOffset;
	
	#endregion
	
	#region Constructor
	
	public SinusWave () {
		_stepsPerRadian = 15.915494f;
		_normalSpeed = 4;
		_shakeSpeed = 20;
		_rotationScale = 30;
	}
	
	#endregion
	
	#region Standard Unity methods
	
	public virtual void Start () {
		// An offset of 0.5 starts half a cycle in, at index 50.
		_timer = 100 * _startOffset;
	}
	
	public virtual void Update () {
		// _speed falls 13 per second but never below _normalSpeed; from 20 down to 4 takes about
		// 1.2 seconds.
		_speed = Mathf.Max(_speed - Time.deltaTime * 13, _normalSpeed);
		
		_timer = (_timer + Time.deltaTime * _speed * _stepsPerRadian) % 100;

		float rot = SinusLookup._values[Mathf.FloorToInt(_timer)] * _rotationScale;
				
		transform.rotation = Quaternion.Euler(0,0,rot);
	}
	
	public virtual void shake () {
		_speed = _shakeSpeed;
	}

	#endregion
}
