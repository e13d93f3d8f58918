// Stand-in helper shared by the service plug-ins: a hidden object that runs their answers on later frames and holds their state for the current scene.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIns
{
	internal class ServiceRunner : MonoBehaviour
	{
		static ServiceRunner _current;
		readonly List<KeyValuePair<int, Action>> _queue = new List<KeyValuePair<int, Action>>();
		readonly Dictionary<string, object> _state = new Dictionary<string, object>();

		// A reset engine destroys the runner, so the next scene starts with a new queue and state.
		static ServiceRunner current
		{
			get
			{
				if (_current == null)
					_current = new GameObject("ServiceStandIns").AddComponent<ServiceRunner>();
				return _current;
			}
		}

		/// <summary>Frames an ad or a service page stays up before the player closes it.</summary>
		public const int ShowFrames = 5;

		/// <summary>Runs the action on the next frame, or that many frames later.</summary>
		public static void later(Action action, int frames = 1)
		{
			current._queue.Add(new KeyValuePair<int, Action>(Time.frameCount + frames - 1, action));
		}

		public static T state<T>(string key) where T : new()
		{
			object value;
			if (!current._state.TryGetValue(key, out value))
				current._state[key] = value = new T();
			return (T)value;
		}

		void Update()
		{
			int frame = Time.frameCount;
			List<KeyValuePair<int, Action>> due = _queue.FindAll(e => e.Key < frame);
			_queue.RemoveAll(e => e.Key < frame);
			foreach (KeyValuePair<int, Action> entry in due)
				entry.Value();
		}
	}
}
