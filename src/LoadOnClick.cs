/*
 * Loads the level named in _levelName 0.2 seconds after clicked starts as a coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class LoadOnClick : MonoBehaviour {

	public string _levelName;

	public LoadOnClick () {

	}

	public virtual IEnumerator clicked () {
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(_levelName);
	}
}
