// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): forwarding to the GameObject, enabled, message state.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken, _started, _enableCalled;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public Renderer renderer { get { return _go.GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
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
