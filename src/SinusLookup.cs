/*
 * Builds the shared static sine table, 100 samples over one cycle, only when it is absent or too
 * short, then destroys its own object.
 */
using System;
using UnityEngine;

[Serializable]
public class SinusLookup : MonoBehaviour {
	
	public static float[] _values;
	
	public SinusLookup () {
	}
	
	public virtual void Awake () {
		// create the lookup
		int size = 100;
		if (_values == null || _values.Length < size)
		{
			_values = new float[size];
			float c = 2f*Mathf.PI/size;
			
			int r = 0;
			if (size > 0)
				do
				{
				
					// Entry 25 holds sin(π/2), which is 1.
					_values[r] = Mathf.Sin(c * r);
					r++;
				} while(r < size);
		}
		Destroy(gameObject);
	}
}
