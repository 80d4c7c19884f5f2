/*
 * Shows the renderer for _visibleTime and hides it for _invisibleTime in a repeating cycle,
 * starting after a wait of _startDelay seconds.
 */
using UnityEngine;

public class Blinker			                 : MonoBehaviour
{
	public float		_visibleTime;
	public float		_invisibleTime;
	public float		_startDelay;

	bool				_delayOver;

	float				_total;
	float 				_timer;

	// Use this for initialization
	public virtual void Start () 
	{
		_total = _visibleTime + _invisibleTime;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(!_delayOver)
		{
			_timer += Time.deltaTime;

			if(_timer >= _startDelay)
			{
				_timer = 0;
				_delayOver = true;
			}
		}
		
		if(_delayOver)
		{
			// Wrapping by _total keeps the timer within one visible-then-invisible cycle.
			_timer = (_timer + Time.deltaTime)%_total;
		
			if(_timer < _visibleTime)
				renderer.enabled = true;
			else
				renderer.enabled = false;
		}
	}
}
