using System;
using UnityEngine;

[Serializable]
public class MyUnitySingleton : MonoBehaviour {
	
	// This is the "instance" that will contain
	// the only active copy, no matter how many times
	// this object is loaded in.
	private static MyUnitySingleton instance;
	
	public MyUnitySingleton () {

	}

	// Access instance with
	// MyUnitySingleton.GetInstance()
	public static MyUnitySingleton GetInstance () {
		return instance;
	}
	
	public virtual void Awake () {
		
		// Destroy this if 
		// the instance is set and isn't this object
		if (instance != null && instance != this) {
			Destroy(gameObject);
		}
		else {
			// No instance? Set this as the instance
			// and DontDestroyOnLoad
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
}
