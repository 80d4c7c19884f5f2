using System;
using UnityEngine;

[Serializable]
public class SinusLookup : MonoBehaviour {
	
	public static float[] _values;
	
	public SinusLookup () {
	}
	
	public virtual void Awake () {
		// create the lookup
		int num = 100;
		if (_values == null || _values.Length < num)
		{
			_values = new float[num];
			float c = 2f*Mathf.PI/num;
			
			int r = 0;
			if (num > 0)
				do
				{
				
					_values[r] = Mathf.Sin(c * r);
					r++;
				} while(r < num);
		}
		Destroy(gameObject);
	}
}
