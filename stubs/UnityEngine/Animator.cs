// Stand-in for Unity's Animator (UnityEngine): triggers, the last trigger as current state, and host-listed animation events.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string _name;

		internal AnimatorStateInfo(string name) { _name = name; }
		public bool IsName(string name) { return name == _name || name == "Base Layer." + _name; }
	}

	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> _names = new Dictionary<int, string>();
		readonly Dictionary<string, List<string>> _animationEvents = new Dictionary<string, List<string>>();
		string _state = "";

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name) h = (h ^ c) * 16777619;
			_names[(int)h] = name;
			return (int)h;
		}

		static string Name(int hash) { return _names.TryGetValue(hash, out var n) ? n : hash.ToString(); }

		public void AddAnimationEvent(string trigger, string methodName)
		{
			if (!_animationEvents.TryGetValue(trigger, out var list)) _animationEvents[trigger] = list = new List<string>();
			list.Add(methodName);
		}

		public void SetTrigger(int id) { SetTrigger(Name(id)); }
		public void SetTrigger(string name)
		{
			_state = name;
			if (!_animationEvents.TryGetValue(name, out var methods)) return;
			foreach (var m in methods)
				Engine._events.Add(new KeyValuePair<int, System.Action>(Engine.frameCount, () => { if (this) gameObject.SendMessage(m); }));
		}

		/// <summary>
		/// Ignores the layer and reports the last trigger name as the state; in Unity the state
		/// machine's transitions decide the state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(_state); }
	}
}
