/*
 * Runs the inherited click coroutine separately and returns at once.
 */
using UnityEngine;
using System.Collections;

public class GenuineCheckLoadOnClick : LoadOnClick {

	public GameObject _notGenuinePopUp;


	public override IEnumerator clicked () {
		StartCoroutine (base.clicked());
		// An empty enumerator ends immediately, so callers never wait on the base click.
		return new object[0].GetEnumerator();
	}
}
