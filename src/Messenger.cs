/*
 * Dispatches messages by channel name to MonoBehaviour listeners. Each Message subclass sends
 * itself from its constructor, so creating one is the same as sending it. Send builds the handler
 * name from the class name and invokes that method by reflection on each listener that has it. A
 * handler that returns an IEnumerator is started as a coroutine on its listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Messenger
{
	public static Messenger instance = new Messenger();

	Dictionary<string, List<MonoBehaviour>> _listeners = new Dictionary<string, List<MonoBehaviour>>();

	public virtual void Listen(string channel, MonoBehaviour listener)
	{
		if (!_listeners.ContainsKey(channel))
			_listeners[channel] = new List<MonoBehaviour>();
		// Adding the same listener twice makes it receive each message twice.
		_listeners[channel].Add(listener);
	}

	public virtual void Send(string channel, Message message)
	{
		List<MonoBehaviour> listeners;
		if (!_listeners.TryGetValue(channel, out listeners))
			return;
		// Destroyed listeners test as false and are removed before dispatch.
		listeners.RemoveAll(l => !l);
		// "MessageBoss" becomes "_Boss", so every message class name must begin with "Message".
		string name = "_" + message.GetType().Name.Substring("Message".Length);
		// The loop runs over a copy, so handlers that call Listen do not change the list being
		// walked.
		foreach (MonoBehaviour listener in listeners.ToArray())
		{
			MethodInfo method = listener.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || !listener)
				continue;
			IEnumerator routine = method.Invoke(listener, new object[] { message }) as IEnumerator;
			if (routine != null)
				listener.StartCoroutine(routine);
		}
	}
}

public class Message
{
}

public class MessageBoss : Message
{
	public bool _on;
	public MessageBoss(bool on) { _on = on; Messenger.instance.Send("boss", this); }
}

public class MessageGameOver : Message
{
	public int _finalScore;
	public MessageGameOver(int finalScore) { _finalScore = finalScore; Messenger.instance.Send("gameover", this); }
}

public class MessageSetScore : Message
{
	public int _amount;
	public MessageSetScore(int amount) { _amount = amount; Messenger.instance.Send("score", this); }
}

public class MessageRestart : Message
{
	public MessageRestart() { Messenger.instance.Send("player", this); }
}

public class MessageTurboEnd : Message
{
	public MessageTurboEnd() { Messenger.instance.Send("player", this); }
}

public class MessageCloseShave : Message
{
	public float _y;
	public MessageCloseShave(float y) { _y = y; Messenger.instance.Send("closeshave", this); }
}
