/*
 * Spawns boss prefabs in turn, one per _interval of Player.REAL_DELTA_X time at Spawner.X. It
 * destroys itself once _spawns spawns are used up, or when a "boss" message arrives with _on
 * false.
 */
using System;
using UnityEngine;

[Serializable]
public class BossCreator : MonoBehaviour
{
	private float _timer;
	public float _startUp;
	public float _interval;
	public int _spawns;
	public Transform[] _bossPrefab;
	private int _index;
	public virtual void Start()
	{
		// This makes the first spawn come after _startUp. For example, an interval of 5 and a
		// startUp of 2 give a timer of 3.
		_timer = _interval - _startUp;
		Messenger.instance.Listen("boss", this);
	}
	public virtual void _Boss(MessageBoss message)
	{
		if (!message._on)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
	public virtual void Update()
	{
		_timer += Player.REAL_DELTA_X;
		if (!(_timer < _interval))
		{
			_timer -= _interval;
			UnityEngine.Object.Instantiate(_bossPrefab[_index % _bossPrefab.Length], new Vector3(Spawner.X, 0f, 0f), Quaternion.identity);
			_spawns--;
			_index++;
		}
		if (_spawns <= 0)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
