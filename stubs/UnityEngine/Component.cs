// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): forwarding to the GameObject, enabled, message state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken, _started, _enableCalled;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public bool CompareTag(string t) { return _go.tag == t; }
		public Renderer renderer { get { return _go.GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public Component[] GetComponents(Type type) { return _go.GetComponents(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { _go.GetComponentsInChildren(includeInactive, result); }
		public void SendMessage(string methodName, SendMessageOptions options) { _go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && _go != null && _awoken && !_destroyed)
				{
					if (value && _go.activeInHierarchy) mb.Wake();
					else if (!value) mb.Sleep();
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal void Wake()
		{
			if (!_awoken)
			{
				_awoken = true;
				Engine.Send(this, "Awake");
			}
			if (enabled && !_enableCalled && !_destroyed && _go.activeInHierarchy)
			{
				_enableCalled = true;
				Engine.Send(this, "OnEnable");
			}
		}

		internal void Sleep()
		{
			if (!_enableCalled) return;
			_enableCalled = false;
			Engine.Send(this, "OnDisable");
		}
	}
}
