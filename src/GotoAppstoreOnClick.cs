/*
 * Opens a fixed store page URL in the device browser when clicked down.
 */
using UnityEngine;

public class GotoAppstoreOnClick : MonoBehaviour {

	public virtual void clickedDown () {
		
		string url = "https://market.android.com/details?id=se.zenvidor.robosurf";
		Application.OpenURL(url);

	}
}
