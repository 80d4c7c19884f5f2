/*
 * On press, copies _setTenWaves into the static Player.TEN_WAVES_MODE, so separate buttons can
 * switch it on or off.
 */
using System;
using UnityEngine;

[Serializable]
public class SetTenWavesOnClick : MonoBehaviour {

	#region Variables

	public bool _setTenWaves;

	#endregion

	#region Constructor

	public SetTenWavesOnClick () {
	}

	#endregion

	#region Standard Unity methods
	
	public virtual void clickedDown () {
		Player.TEN_WAVES_MODE = _setTenWaves;
	}

	#endregion
}
