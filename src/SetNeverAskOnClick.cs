/*
 * On press, stores 1 in PlayerPrefs under the public NO_ASK_TO_RATE key.
 */
using System;
using UnityEngine;

[Serializable]
public class SetNeverAskOnClick : MonoBehaviour {
	public static String NO_ASK_TO_RATE = "dontasktoratekey";
	public SetNeverAskOnClick () {

	}
	public virtual void clickedDown () {
		PlayerPrefs.SetInt(NO_ASK_TO_RATE, 1);
	}
}
