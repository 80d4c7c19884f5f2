/*
 * Holds one achievement's title, description and game-center identifier, plus a flag marking it
 * newly earned.
 */
using System;

[System.Serializable]
public class Achievement
{
	public string _title;
	public string _description;
	public string _gameCenterId;
	public bool _isNew;
	public Achievement(string title, string description, string gameCenterId)
	{
		_title = title;
		_description = description;
		_gameCenterId = gameCenterId;
	}
}
