/*
 * Turns mouse presses on this object's collider into clickedDown and clicked messages. A press
 * counts only if it starts over the collider, and clicked is sent on release only if the mouse is
 * still over it. The clicked animation scales from the size recorded in Start.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SpriteButton : SimpleSpriteLoader {

	public bool _isActive = true;
	private bool _pressed;
	private Vector3 _scale;

	public SpriteButton () {

	}

	public override void Start () {
		base.Start();
		_scale = transform.localScale;
	}

	public virtual void Update () {
		if (Input.GetMouseButtonDown(0) && isUnderMouse()) {
			_pressed = true;
			gameObject.SendMessage("clickedDown");
		}
		if (_pressed && !Input.GetMouseButton(0)) {
			_pressed = false;
			if (isUnderMouse())
				gameObject.SendMessage("clicked");
		}
	}

	private bool isUnderMouse () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// A nearer collider in front within 100 units blocks the hit.
		return Physics.Raycast(ray, out hit, 100) && hit.collider == collider;
	}

	public virtual void clickedDown () {
	}

	public virtual IEnumerator clicked () {
		for (int i = 4; i > 0; i--) {
			// The scale steps through 0.88, 0.91, 0.94 and 0.97 of the resting size, one per
			// frame, then returns to it.
			transform.localScale = _scale * (1 - 0.03f * i);
			yield return null;
		}
		transform.localScale = _scale;
	}
}
