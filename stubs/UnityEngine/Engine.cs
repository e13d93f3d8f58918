// Stand-in for Unity's player loop and Time (UnityEngine): the frame entry the host calls, messages by reflection, time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> _objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> _scripts = new List<MonoBehaviour>();
		internal static readonly List<Object> _toDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<int, Action>> _events = new List<KeyValuePair<int, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
		static float _fixedLeft;

		public static int frameCount { get; private set; }

		public static void Step(float dt)
		{
			frameCount++;
			Time.Advance(dt);
			Input.BeginFrame();
			_scripts.RemoveAll(s => s._destroyed);
			foreach (var s in _scripts.ToArray())
				if (s._enableCalled && !s._started && !s._destroyed)
				{
					s._started = true;
					Send(s, "Start");
				}
			// The frame time counted toward fixed steps is capped at a third of a second, a fixed
			// cap here where Unity uses the settable Time.maximumDeltaTime.
			for (_fixedLeft += Math.Min(Time.deltaTime, 1f / 3); _fixedLeft >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0; _fixedLeft -= Time.fixedDeltaTime)
			{
				Time._inFixed = true;
				Each("FixedUpdate");
				Time._inFixed = false;
			}
			Each("Update");
			var due = _events.Where(e => e.Key < frameCount).ToArray();
			_events.RemoveAll(e => e.Key < frameCount);
			foreach (var e in due) e.Value();
			Each("LateUpdate");
			while (_toDestroy.Count > 0)
			{
				var list = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (var o in list) Object.DestroyImmediate(o);
			}
			_objects.RemoveAll(o => o._destroyed);
		}

		static void Each(string message)
		{
			foreach (var s in _scripts.ToArray()) if (s._enableCalled && s._started && !s._destroyed) Send(s, message);
		}

		public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
		public static void SendApplicationFocus(bool focused) { Broadcast("OnApplicationFocus", focused); }

		static void Broadcast(string message, bool value)
		{
			foreach (var s in _scripts.ToArray()) if (s._awoken && !s._destroyed && s.gameObject.activeInHierarchy) Send(s, message, value, true);
		}

		public static void Reset()
		{
			foreach (var go in _objects.ToArray()) if (go && go.transform.parent == null) Object.DestroyImmediate(go);
			_objects.Clear();
			_scripts.Clear();
			_toDestroy.Clear();
			_events.Clear();
			_fixedLeft = 0;
			frameCount = 0;
			Time.Reset();
			Input.Reset();
			// Reseeding with a fixed seed makes every reset replay the same random sequence,
			// whereas Unity seeds differently on each launch.
			Random.InitState(Random.DefaultSeed);
			PlayerPrefs.Drop();
			Resources.Reset();
			Application.Reset();
		}

		internal static bool Send(MonoBehaviour target, string name, object arg = null, bool hasArg = false)
		{
			var type = target.GetType();
			if (!_methods.TryGetValue((type, name), out var ms))
			{
				ms = new MethodInfo[2];
				for (var t = type; t != null && t != typeof(MonoBehaviour) && ms[0] == null && ms[1] == null; t = t.BaseType)
					foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1) ms[m.GetParameters().Length] = m;
				_methods[(type, name)] = ms;
			}
			var method = hasArg ? ms[1] ?? ms[0] : ms[0] ?? ms[1];
			if (method == null) return false;
			try
			{
				method.Invoke(target, method == ms[1] ? new[] { arg } : null);
			}
			catch (Exception e)
			{
				Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
			return true;
		}
	}

	public static class Time
	{
		internal static bool _inFixed;
		static float _deltaTime;

		public static float deltaTime { get { return _inFixed ? fixedDeltaTime : _deltaTime; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		/// <summary>
		/// Advances by the dt the host passes to Step, not by the wall clock as in Unity, so runs
		/// repeat exactly.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return Engine.frameCount; } }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			_deltaTime = dt * timeScale;
			smoothDeltaTime = Engine.frameCount <= 1 ? _deltaTime : smoothDeltaTime + (_deltaTime - smoothDeltaTime) * 0.2f;
			realtimeSinceStartup += dt;
		}

		internal static void Reset()
		{
			_deltaTime = unscaledDeltaTime = smoothDeltaTime = realtimeSinceStartup = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			_inFixed = false;
		}
	}
}
