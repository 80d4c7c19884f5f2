/*
 * Each frame eases x toward the shared static _target, which Start sets to the starting position.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollToPosition : MonoBehaviour {

	static public Vector3 _target;
	public float _scrollSpeed;

	public ScrollToPosition () {

	}

	public virtual void Start () {
		_target = transform.position;
	}
	
	public virtual void Update () {

		Vector3 pos = transform.position;
		// The gap is clamped to ±15, which caps the speed when the target is far away.
		float newP = transform.position.x + Mathf.Clamp(_target.x - transform.position.x, -15f, 15f) * Time.deltaTime * _scrollSpeed;
		pos.x = newP;
		transform.position = pos;

	}
}
