/*
 * Start places x at _page screen widths in world units, e.g. page 2 with a 10-unit view goes to x
 * = 20.
 */
using System;
using UnityEngine;

[Serializable]
public class SetPositionAtPage : MonoBehaviour {

	#region Variables

	public int _page;

	#endregion

	#region Constructor

	public SetPositionAtPage () {
	}

	#endregion

	#region Standard Unity methods
	
	public virtual void Start () {
		float leftX = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
		float rightX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		// offset by pageLength
		float length = rightX - leftX;
		// Page 0 lands at x = 0, not at the camera's left edge.
		float newxp = _page * length;
		
		Vector3 pos = transform.position;
		pos.x = newxp;
		transform.position = pos;
	}

	#endregion
}
