using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

// Base of all game messages; each message constructor ends with Send().
[System.Serializable]
public class Message {
	
	public string channel;
	
	public Message(string channel) {
		this.channel = channel;
	}
	
	// Delivers this message at once to the listeners of its channel.
	public void Send() {
		Messenger messenger = Messenger.use;
		if (messenger != null) messenger.Send(this);
	}
}

// Delivers messages by channel. MessageEggCollected goes to each listener's _EggCollected
// (public or not; with or without the message argument; an IEnumerator handler runs as a
// coroutine on its listener). The first messenger lives on across level loads; messengers in
// later levels remove themselves, and listeners of an unloaded level are skipped as destroyed.
[AddComponentMenu("Gameplay/Messenger")]
public class Messenger : MonoBehaviour {
	
	static Messenger current;
	
	Dictionary<string, List<MonoBehaviour>> channels = new Dictionary<string, List<MonoBehaviour>>();
	
	public static Messenger instance {
		get {
			if (current == null) {
				Object[] found = FindObjectsOfType(typeof(Messenger));
				if (found.Length > 0) current = (Messenger)found[0];
			}
			return current;
		}
	}
	
	public static Messenger use {
		get { return instance; }
	}
	
	public void Awake() {
		if (instance != this) {
			Destroy(this);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}
	
	public void Listen(string channel, MonoBehaviour listener) {
		List<MonoBehaviour> listeners;
		if (!channels.TryGetValue(channel, out listeners)) channels[channel] = listeners = new List<MonoBehaviour>();
		if (!listeners.Contains(listener)) listeners.Add(listener);
	}
	
	public void Send(Message message) {
		List<MonoBehaviour> listeners;
		if (!channels.TryGetValue(message.channel, out listeners)) return;
		listeners.RemoveAll(l => l == null);
		
		string handler = "_" + message.GetType().Name.Substring("Message".Length);
		// A copy, so handlers may listen or send messages themselves.
		foreach (MonoBehaviour listener in listeners.ToArray()) {
			if (listener == null) continue;
			MethodInfo method = listener.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) continue;
			object result = null;
			try {
				result = method.Invoke(listener, method.GetParameters().Length == 0 ? null : new object[] { message });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			if (result is IEnumerator) listener.StartCoroutine((IEnumerator)result);
		}
	}
}
