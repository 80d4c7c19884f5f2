/*
 * Shows a text mesh at a given position for _showTime seconds (2 by default), then hides it in
 * Update; calling show again restarts the countdown.
 */
using System;
using UnityEngine;

[Serializable]
public class TempTextIndicator : MonoBehaviour {

	public TextMesh _textMesh;
	public float _showTime;
	private float _timer;

	public TempTextIndicator () {
		_showTime = 2;
	}

	public virtual void show (string text, Vector3 position) {
		_textMesh.text = text;
		transform.position = position;
		_textMesh.renderer.enabled = true;
		_timer = _showTime;
	}

	public virtual void Update () {
		if (_timer > 0) {
			_timer -= Time.deltaTime;
			if (_timer <= 0)
				_textMesh.renderer.enabled = false;
		}
	}
}
