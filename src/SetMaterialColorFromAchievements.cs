/*
 * Start picks one color per five taken achievements, applies it and saves the index under the
 * toggle's key; 30 or more changes nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SetMaterialColorFromAchievements : MonoBehaviour {

	#region Variables

	public Color[] _colors;
	public OptionsColorToggle _toggleButton;
	public LoopedSprite _loopedSprite;

	#endregion

	#region Constructor

	public SetMaterialColorFromAchievements () {
	}

	#endregion

	#region Standard Unity methods
	
	public virtual void Start () {
		int taken = Achievements.getTakenAchievements();
		
		// if we're not already unlocked
		if( taken < 30 )
		{
			// For example, 17 taken gives index 3 and 29 gives 5, so _colors needs at least six
			// entries.
			taken /= 5;
			
			setColor(taken);
			PlayerPrefs.SetInt(_toggleButton._key, taken);
		}
	}

	#endregion

	#region Public Methods
	
	public virtual void setColor (int index) {
		_loopedSprite.setColor(_colors[index]);
	}

	#endregion
}
