using UnityEngine;
using System.Collections.Generic;

public class EventManager {

	private static EventManager _instance;

	private class Listener
	{
		public string type;
		public GameObject target;
		public string method;
	}

	private List<Listener> listeners = new List<Listener>();

	public static EventManager instance
	{
		get
		{
			if (_instance == null)
				_instance = new EventManager();
			return _instance;
		}
	}

	public void addEventListener(string type, GameObject target, string method)
	{
		Listener listener = new Listener();
		listener.type = type;
		listener.target = target;
		listener.method = method;
		listeners.Add(listener);
	}

	public void removeAllEventListeners(GameObject target)
	{
		listeners.RemoveAll(delegate(Listener l) { return l.target == target; });
	}

	/// <summary>
	/// Sends the event to each listener of its type; a listener whose object was destroyed is dropped,
	/// and handlers may add or remove listeners meanwhile.
	/// </summary>
	public void dispatchEvent(Events evt)
	{
		listeners.RemoveAll(delegate(Listener l) { return l.target == null; });
		foreach (Listener l in listeners.ToArray())
		{
			if (l.type == evt.type && l.target != null && listeners.Contains(l))
				l.target.SendMessage(l.method, evt);
		}
	}
}
