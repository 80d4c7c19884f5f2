/*
 * Handles the clicked message by switching the assigned achievements menu's game object on.
 */
using System;
using UnityEngine;

[Serializable]
public class ShowAchievementsOnClick : MonoBehaviour {

	public AchievementsMenu _achievementsMenu;

	public ShowAchievementsOnClick () {

	}

	public virtual void clicked () {
		_achievementsMenu.gameObject.active = true;
	}
}
