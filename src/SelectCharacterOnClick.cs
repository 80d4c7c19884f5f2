/*
 * On press, sets the player character, moves the marker here, saves the id and shows the name;
 * Start restores the saved choice.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class SelectCharacterOnClick : SpriteButton {

	public int _characterId;
	public Transform _marker;
	public TempTextIndicator _nameShower;
	public string _name;
	private static string LAST_SELECTED_CHAR_KEY = "lastSelectedCharacter";

	public SelectCharacterOnClick () {

	}
	public override void clickedDown () {
		// base.clicked() is called directly because this class's own clicked() yields nothing.
		StartCoroutine_Auto(base.clicked());
		if (!_isActive)
			return;
		doSelect();
	}

	public virtual void doSelect () {
		Player.PLAYER_CHARACTER = _characterId;
		
		
		_marker.position = transform.position;
		PlayerPrefs.SetInt(LAST_SELECTED_CHAR_KEY, _characterId);
		
		_nameShower.show(_name, transform.position + new Vector3(0, -1.5f, -2));
	}

	public override IEnumerator clicked () {
		yield break;
	}

	public override void Start () {
		base.Start();
		// With no saved key the default 0 matches, so the button with id 0 selects itself on a
		// first run.
		if (PlayerPrefs.GetInt(LAST_SELECTED_CHAR_KEY, 0) == _characterId) {
			doSelect();
		}
	}
}
