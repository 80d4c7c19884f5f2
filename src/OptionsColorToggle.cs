/*
 * Once at least 30 achievements are taken, applies the saved colour index at start and steps it by
 * one per click. The index wraps at the colour count and is saved each time.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionsColorToggle : MonoBehaviour {

	public string _key;
	public SetMaterialColorFromAchievements _colorSetter;

	public OptionsColorToggle () {

	}

	public virtual void Start () {
		if (isUnlocked())
			_colorSetter.setColor(PlayerPrefs.GetInt(_key, 0) % _colorSetter._colors.Length);
	}

	public virtual void clickedDown () {
		if (!isUnlocked())
			return;
		int index = (PlayerPrefs.GetInt(_key, 0) + 1) % _colorSetter._colors.Length;
		PlayerPrefs.SetInt(_key, index);
		_colorSetter.setColor(index);
	}

	private bool isUnlocked () {
		return Achievements.getTakenAchievements() >= 30;
	}
}
