/*
 * Fills the text mesh with a fixed three-line prompt in Awake, so it is set before Start.
 */
using System;
using UnityEngine;

[Serializable]
public class SetRateText : MonoBehaviour {

	#region Variables

	public TextMesh _textMesh;

	#endregion

	#region Constructor

	public SetRateText () {
	}

	#endregion

	#region Standard Unity methods
	
	public virtual void Awake () {
		_textMesh.text = "Would you like to\nhelp us out by rating\nRobo Surf?";
	}

	#endregion
}
