/*
 * Plays a short squash-and-stretch effect. show() resets the scale and waits 2 seconds, then over
 * 0.2 seconds the x scale grows and the y scale shrinks before the object hides.
 */
using System;
using UnityEngine;

[Serializable]
public class TurboLostEffect : MonoBehaviour
{
	public TextMesh _textMesh;
	private float _timer;
	public float _origScale;
	public TurboLostEffect()
	{
		_origScale = 0.1f;
	}
	public virtual void show()
	{
		base.gameObject.active = true;
		Vector3 localScale = base.transform.localScale;
		localScale.y = _origScale;
		base.transform.localScale = localScale;
		localScale = base.transform.localScale;
		localScale.x = _origScale;
		base.transform.localScale = localScale;
		_timer = -2f;
	}
	public virtual void Update()
	{
		_timer += Time.deltaTime;
		if (!(_timer < 0.2f))
		{
			base.gameObject.active = false;
		}
		else if (!(_timer < 0f))
		{
			Vector3 localScale = base.transform.localScale;
			// At a _timer of 0.1 with a scale of 0.1, x becomes 0.15 and y becomes 0.05.
			localScale.x = (1f + _timer * 5f) * _origScale;
			base.transform.localScale = localScale;
			localScale = base.transform.localScale;
			localScale.y = (1f - _timer * 5f) * _origScale;
			base.transform.localScale = localScale;
		}
	}
}
