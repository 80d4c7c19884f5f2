/*
 * Shrinks its object each frame at _shrinkRate per second on x, keeps y equal to x, and destroys
 * it once x is zero or below.
 */
using System;
using UnityEngine;

[Serializable]
public class ShrinkToDestroy : MonoBehaviour {

	#region Variables

	public float _shrinkRate;

	#endregion

	#region Constructor

	public ShrinkToDestroy () {
	}

	#endregion

	#region Standard Unity methods
	
	public virtual void Update () {
		
		float newS = transform.localScale.x - _shrinkRate * Time.deltaTime;
		
		Vector3 s = transform.localScale;
		
		s.x = newS;
		transform.localScale = s;

		
		// Re-reads the scale so y gets the x just written; z keeps its value.
		s = transform.localScale;
		s.y = transform.localScale.x;
		transform.localScale = s;
		
		if (transform.localScale.x <= 0)
			Destroy(gameObject);
	}

	#endregion
}
