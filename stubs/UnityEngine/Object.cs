// Stand-in for Unity's Object (UnityEngine): names, Unity's null for destroyed objects, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) { return (object)o != null && !o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return !this ? "null" : name + " (" + GetType().FullName + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		public static void Destroy(Object obj) { if (obj) Engine._toDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			else obj._destroyed = true;
		}
		/// <summary>
		/// Does nothing here, unlike Unity, which keeps the object across scene loads; Engine.Reset
		/// destroys it like any other root object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) { return Found(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Found(typeof(T)).Cast<T>().ToArray(); }

		static IEnumerable<Object> Found(Type type)
		{
			foreach (var go in Engine._objects)
			{
				if (!go || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (var c in go._components) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		static Object Clone(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src == null)
			{
				// An object that is neither a GameObject nor a Component becomes a shallow
				// MemberwiseClone that keeps its name and shares its reference fields, whereas
				// Unity copies its serialized data and adds "(Clone)" to the name.
				var copy = (Object)original.MemberwiseClone();
				copy._destroyed = false;
				return copy;
			}
			var pairs = new List<KeyValuePair<Component, Component>>();
			var root = CloneTree(src, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (var p in pairs) if (!(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			foreach (var p in pairs) p.Value.gameObject._inScene = true;
			if (root.activeInHierarchy) GameObject.Activate(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, false) { tag = src.tag };
			go._activeSelf = src._activeSelf;
			var st = src.transform;
			var gt = go.transform;
			gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
			map[src] = go;
			foreach (var c in src._components)
			{
				var n = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (!(c is Transform)) go.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var child in src.transform._children)
				CloneTree(child.gameObject, map, pairs).transform.SetParentRaw(go.transform);
			return go;
		}

		static readonly Assembly _stubs = typeof(Object).Assembly;

		static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
		{
			for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool stub = t.Assembly == _stubs;
					if (!stub && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, stub, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == _stubs) || (!t.IsAbstract && Custom(t));
		}

		static bool Custom(Type t)
		{
			return t.Assembly == _stubs || (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t));
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool stub, int depth)
		{
			// A null field stays null in the clone, whereas Unity's serializer gives a null field
			// of a serializable class or list a new instance.
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Object || depth > 8) return v;
			var type = v.GetType();
			if (v is Delegate d)
				return Delegate.Combine(d.GetInvocationList().Select(x => x.Target != null && map.TryGetValue(x.Target, out var nt)
					? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
			if (v is Array a)
			{
				var na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, stub, depth + 1), i);
				return na;
			}
			if (v is IList l && type.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in l) nl.Add(CopyValue(e, map, stub, depth + 1));
				return nl;
			}
			if (v is IDictionary dict && type.IsGenericType && stub)
			{
				var nd = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in dict) nd[e.Key] = CopyValue(e.Value, map, stub, depth + 1);
				return nd;
			}
			if (!Custom(type)) return v;
			var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			map[v] = copy;
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
