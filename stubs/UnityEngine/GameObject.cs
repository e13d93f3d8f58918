// Stand-in for Unity's GameObject (UnityEngine): components, activation with Awake/OnEnable/OnDisable, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true, _inScene = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			_inScene = inScene;
			transform = new Transform();
			Attach(transform);
			Engine._objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && (transform._parent != null ? transform._parent.gameObject.activeInHierarchy : _inScene); } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			Changed(was);
		}

		internal void Changed(bool was)
		{
			bool now = activeInHierarchy;
			if (now && !was) Activate(this);
			else if (!now && was) Deactivate(this);
		}

		internal static void Activate(GameObject go)
		{
			foreach (var c in go._components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb._destroyed) mb.Wake();
			}
			foreach (var t in go.transform._children.ToArray())
				if (go.activeInHierarchy && t.gameObject._activeSelf) Activate(t.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var c in go._components.ToArray()) if (c is MonoBehaviour mb) mb.Sleep();
			foreach (var t in go.transform._children.ToArray()) Deactivate(t.gameObject);
		}

		internal void DestroyNow()
		{
			if (activeInHierarchy) Deactivate(this);
			transform.SetParentRaw(null);
			Kill(this);
		}

		static void Kill(GameObject go)
		{
			foreach (var c in go._components.ToArray())
				if (c is MonoBehaviour mb && mb._awoken && !mb._destroyed) Engine.Send(mb, "OnDestroy");
			foreach (var t in go.transform._children.ToArray()) Kill(t.gameObject);
			foreach (var c in go._components) c._destroyed = true;
			go._destroyed = true;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
			return c;
		}

		internal void Attach(Component c)
		{
			c._go = this;
			_components.Add(c);
			if (c is MonoBehaviour mb) Engine._scripts.Add(mb);
		}

		internal void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.Sleep();
				if (mb._awoken) Engine.Send(mb, "OnDestroy");
			}
			_components.Remove(c);
			c._destroyed = true;
		}

		public T GetComponent<T>() { foreach (var c in _components) if (c is T x) return x; return default(T); }
		public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var r = new List<T>(); GetComponentsInChildren(includeInactive, r); return r.ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
		{
			result.Clear();
			Collect(result, includeInactive);
		}

		void Collect<T>(List<T> result, bool includeInactive)
		{
			if (!includeInactive && !_activeSelf) return;
			foreach (var c in _components) if (c is T x) result.Add(x);
			foreach (var t in transform._children) t.gameObject.Collect(result, includeInactive);
		}

		public static GameObject Find(string name)
		{
			return Engine._objects.FirstOrDefault(go => go && go.activeInHierarchy && (name.StartsWith("/") ? go.Path() == name : go.Path().EndsWith("/" + name)));
		}

		string Path() { return (transform._parent != null ? transform._parent.gameObject.Path() : "") + "/" + name; }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine._objects.FirstOrDefault(go => go && go.activeInHierarchy && go.tag == tag);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var c in _components.ToArray())
				if (c is MonoBehaviour mb && !mb._destroyed) received |= Engine.Send(mb, methodName, value, value != null);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
