/*
 * Each frame moves y by a fraction of the gap to the static _target, which Start sets to the
 * starting position.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollToPositionY : MonoBehaviour {

	static public Vector3 _target;
	public float _scrollSpeed;

	public ScrollToPositionY () {

	}

	public virtual void Start () {
		_target = transform.position;
	}
	
	public virtual void Update () {

		Vector3 pos = transform.position;
		// There is no clamp here, so the step grows with the distance.
		float newP = transform.position.y + (_target.y - transform.position.y) * Time.deltaTime * _scrollSpeed;
		pos.y = newP;
		transform.position = pos;

	}
}
