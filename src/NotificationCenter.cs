using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Named messages between components. PostNotification calls the method of that name on every
/// live observer of it, passing the Notification when the method takes one. Destroyed observers
/// are dropped.
/// </summary>
public class NotificationCenter {
	public class Notification {
		public Component sender;
		public string name;
		public Notification (Component sender, string name) {
			this.sender = sender;
			this.name = name;
		}
	}

	static NotificationCenter defaultCenter;
	public static NotificationCenter DefaultCenter {
		get {
			if (defaultCenter == null) {
				defaultCenter = new NotificationCenter ();
			}
			return defaultCenter;
		}
	}

	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public void AddObserver (Component observer, string name) {
		List<Component> list;
		if (!observers.TryGetValue (name, out list)) {
			list = observers [name] = new List<Component> ();
		}
		if (!list.Contains (observer)) {
			list.Add (observer);
		}
	}

	public void PostNotification (Component sender, string name) {
		List<Component> list;
		if (!observers.TryGetValue (name, out list)) {
			return;
		}
		list.RemoveAll (o => o == null);
		Notification note = new Notification (sender, name);
		// A copy, as an observer may add observers while it is called.
		foreach (Component observer in list.ToArray ()) {
			if (observer != null) {
				Call (observer, note);
			}
		}
	}

	static void Call (Component observer, Notification note) {
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (Type t = observer.GetType (); t != null; t = t.BaseType) {
			foreach (MethodInfo m in t.GetMethods (flags | BindingFlags.DeclaredOnly)) {
				ParameterInfo[] ps = m.GetParameters ();
				if (m.Name != note.name || ps.Length > 1) {
					continue;
				}
				try {
					m.Invoke (observer, ps.Length == 0 ? null : new object[] { note });
				} catch (TargetInvocationException e) {
					// As a script's exception: printed, and the other observers still hear it.
					Debug.LogError (e.InnerException);
				}
				return;
			}
		}
	}
}
