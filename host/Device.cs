/*
 * Drives the game from text commands. Run turns each command into simulated input (a pointer touch
 * through Input.SetMouse, an escape key press, pause and focus messages, or an OnClick message to
 * an object found by name) and then steps the engine at a fixed 1/60 s, so game time moves only
 * while a command runs. PrintScreen reports the current menu, the popup text when it shows, every
 * enabled label and button under the GUI root, and one line about the character and nearby world
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The phone: advances frames, touches the play field, clicks buttons, presses the back key,
	/// loses and regains focus, and prints what the screen shows.
	/// </summary>
	public class Device
	{
		/// <summary>
		/// Each Frames step advances the engine by this fixed time, so 60 steps make one second of
		/// game time.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		private readonly Scene _scene;

		public Device(Scene scene)
		{
			_scene = scene;
		}

		public bool Quit
		{
			get { return Application.quitRequested; }
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Engine.Step(FrameTime);
		}

		public void Wait(float seconds)
		{
			// Seconds are rounded to whole frames: 0.1 s gives 6 frames, 0.01 s gives 1, and under
			// about 0.0083 s gives none.
			Frames((int)Math.Round(seconds * 60f));
		}

		public bool Run(string line)
		{
			// A count of 2 keeps the rest of the line, spaces included, as one argument. Run
			// returns false for an unknown command or a bad direction or key, and "screen"
			// advances nothing but succeeds so the caller still prints.
			string[] parts = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "wait":
					Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					return true;
				case "screen":
					return true;
				case "click":
					return Click(arg);
				case "tap":
					Touch(0.1f, Vector2.zero);
					return true;
				case "hold":
					Touch(float.Parse(arg, CultureInfo.InvariantCulture), Vector2.zero);
					return true;
				case "swipe":
					Vector2 dir = arg == "up" ? Vector2.up : arg == "down" ? -Vector2.up : arg == "left" ? -Vector2.right : arg == "right" ? Vector2.right : Vector2.zero;
					if (dir == Vector2.zero)
						return false;
					// Swipes travel 0.4 of the screen height; up is positive y.
					Touch(0.1f, dir * (Screen.height * 0.4f));
					return true;
				case "key":
					if (arg != "escape")
						return false;
					// Down for one frame, then released: a press lasts 0.1 s, as a tap does.
					Input.PressKey(KeyCode.Escape);
					Wait(0.1f);
					return true;
				case "focus":
					if (arg != "on" && arg != "off")
						return false;
					// For "off" this sends pause true and then focus false; for "on", pause false
					// and then focus true; one frame lets the handlers run.
					Engine.SendApplicationPause(arg == "off");
					Engine.SendApplicationFocus(arg == "on");
					Frames(1);
					return true;
			}
			return false;
		}

		/// <summary>A touch on the play field that lasts the given time and moves by the given pixels.</summary>
		public void Touch(float seconds, Vector2 move)
		{
			Vector3 start = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			// At least two frames, so the division by frames - 1 never divides by zero. For 0.1 s:
			// 6 frames, pointer at start + move * i / 5 for i = 0..5, ending at the full move.
			int frames = Math.Max(2, (int)Math.Round(seconds * 60f));
			for (int i = 0; i < frames; i++)
			{
				Input.SetMouse(true, start + (Vector3)(move * ((float)i / (frames - 1))));
				Frames(1);
			}
			// The release frame comes after them, so an N-frame touch takes N + 1 frames.
			Input.SetMouse(false, start + (Vector3)move);
			Frames(1);
		}

		/// <summary>Clicks the active object NAME (or PARENT/NAME) as NGUI does: OnClick on it.</summary>
		public bool Click(string path)
		{
			GameObject target = Find(path);
			if (target == null)
			{
				Console.WriteLine("no active button " + path);
				return false;
			}
			// Set before the message so a handler reading where the click landed sees the target's
			// position.
			UICamera.lastWorldPosition = target.transform.position;
			target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			Frames(1);
			return true;
		}

		public GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject root in _scene.Roots)
			{
				GameObject found = Find(root.transform, names);
				if (found != null)
					return found;
			}
			return null;
		}

		private static GameObject Find(Transform t, string[] names)
		{
			if (!t.gameObject.activeInHierarchy)
				return null;
			// Only the last two path segments are checked: "A/B/C" matches any active C whose
			// direct parent is B. The search is depth-first, skips inactive subtrees and returns
			// the first match in child order.
			if (t.name == names[names.Length - 1] && (names.Length == 1 || (t.parent != null && t.parent.name == names[names.Length - 2])))
				return t.gameObject;
			foreach (Transform child in t)
			{
				GameObject found = Find(child, names);
				if (found != null)
					return found;
			}
			return null;
		}

		public string PrintScreen()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("menu: ").Append(GuiController.Instance.getCurrentMenuType()).Append('\n');
			GuiPartPopup popup = _scene.Popup;
			if (popup != null && popup.gameObject.activeInHierarchy)
				sb.Append("popup: ").Append(popup.CenteredLabel.text).Append('\n');
			List<string> lines = new List<string>();
			Widgets(_scene.Gui.transform, lines);
			foreach (string l in lines)
				sb.Append(l).Append('\n');
			sb.Append(World()).Append('\n');
			return sb.ToString();
		}

		private static void Widgets(Transform t, List<string> lines)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && label.enabled)
				lines.Add("label " + t.name + ": " + label.text.Replace("\n", "\\n"));
			UIButton button = t.GetComponent<UIButton>();
			if (button != null && button.enabled)
				lines.Add("button " + t.name);
			foreach (Transform child in t)
				Widgets(child, lines);
		}

		private string World()
		{
			MainCharacter c = GameLogic.Instance.mainChar;
			Vector2 p = c.getPosition();
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(CultureInfo.InvariantCulture, "world: x={0:0.00} y={1:0.00} state={2} move={3} alive={4} area={5} meters={6}",
				p.x, p.y, c.getPlayerState(), c.getMoveState(), c.isAlive(), GameLogic.Instance.currentAreaType, GameStats.getMeters());
			List<string> near = new List<string>();
			foreach (BKObject o in UnityEngine.Object.FindObjectsOfType<BKObject>())
			{
				float dx = o.transform.position.x - p.x;
				// At most 12 objects from 2 units behind to 8 ahead of the character along x, in
				// the order FindObjectsOfType returns them.
				if (dx > -2f && dx < 8f && near.Count < 12)
					near.Add(string.Format(CultureInfo.InvariantCulture, "{0}@{1:0.0},{2:0.0}", o.name.Replace("(Clone)", ""), o.transform.position.x, o.transform.position.y));
			}
			if (near.Count > 0)
				sb.Append(" near=").Append(string.Join(" ", near));
			return sb.ToString();
		}
	}
}
