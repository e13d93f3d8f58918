// Stand-in for Unity's Input (UnityEngine): the device state the host sets (one touch/mouse button, position, key presses).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static bool _hostDown, _down, _wasDown;
		static Vector3 _hostPosition;
		static readonly HashSet<KeyCode> _pending = new HashSet<KeyCode>(), _keys = new HashSet<KeyCode>();

		public static void SetMouse(bool down, Vector3 position)
		{
			_hostDown = down;
			_hostPosition = position;
		}

		public static void PressKey(KeyCode key) { _pending.Add(key); }

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 exists here; other buttons always read false, whereas Unity reports them
		/// too.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && _down; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _down && !_wasDown; }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }

		internal static void BeginFrame()
		{
			_wasDown = _down;
			_down = _hostDown;
			mousePosition = _hostPosition;
			_keys.Clear();
			_keys.UnionWith(_pending);
			_pending.Clear();
		}

		internal static void Reset()
		{
			_hostDown = _down = _wasDown = false;
			_hostPosition = mousePosition = Vector3.zero;
			_pending.Clear();
			_keys.Clear();
		}
	}
}
