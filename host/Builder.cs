using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// What the editor would have done: blank objects for the inspector fields a scene fills, and one
	/// UIButton per button handler of a menu or part, whose onClick calls it.
	/// </summary>
	public static class Builder
	{
		private static readonly Assembly GameAssembly = typeof(GameLogic).Assembly;

		/// <summary>Sizes of the inspector arrays the scripts index; others get three entries.</summary>
		private static readonly Dictionary<string, int> ArraySizes = new Dictionary<string, int>
		{
			{ "rewards", Enum.GetValues(typeof(GuiMissions.RewardObjects)).Length },
			{ "friendScorePool", 5 },
			{ "particlePool", 8 },
			{ "tweenObjects", 0 },
		};

		private static readonly HashSet<string> Handlers = new HashSet<string>
		{
			"continueToScore", "equipAndClose", "onSkip", "close", "onMainMenuClick",
		};

		public static GameObject Obj(string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent);
			foreach (Type t in components)
				go.AddComponent(t);
			return go;
		}

		public static T Add<T>(string name, Transform parent) where T : Component
		{
			return Obj(name, parent, typeof(T)).GetComponent<T>();
		}

		/// <summary>Fills every empty inspector field of the game's own component c with a blank child.</summary>
		public static void Fill(Component c, int depth = 0)
		{
			if (depth > 3)
				return;
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				object value = f.GetValue(c);
				Type t = f.FieldType;
				if (t.IsArray && IsSceneType(t.GetElementType()))
				{
					Array a = (Array)value;
					if (a != null && a.Length > 0)
						continue;
					int size;
					if (!ArraySizes.TryGetValue(f.Name, out size))
						size = 3;
					a = Array.CreateInstance(t.GetElementType(), size);
					for (int i = 0; i < size; i++)
						a.SetValue(Make(f.Name + i, t.GetElementType(), c.transform, depth, true), i);
					f.SetValue(c, a);
				}
				else if (IsSceneType(t) && (value == null || (value is UnityEngine.Object o && o == null)))
				{
					f.SetValue(c, Make(f.Name, t, c.transform, depth, false));
				}
				else if (value == null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					f.SetValue(c, Activator.CreateInstance(t));
				}
				else if (t == typeof(AudioClip) && value == null)
				{
					f.SetValue(c, new AudioClip(f.Name));
				}
			}
		}

		private static object Make(string name, Type t, Transform parent, int depth, bool inArray)
		{
			GameObject go = Obj(name, parent);
			if (t == typeof(GameObject))
			{
				if (inArray)
					Obj("label", go.transform, typeof(UILabel));
				return go;
			}
			if (t == typeof(Transform))
				return go.transform;
			Component c = go.AddComponent(t);
			if (t.Assembly == GameAssembly)
				Fill(c, depth + 1);
			return c;
		}

		private static bool IsSceneType(Type t)
		{
			return t == typeof(GameObject) || t == typeof(Transform)
				|| (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component));
		}

		private static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t.Assembly == GameAssembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic ? f.IsDefined(typeof(HideInInspector)) || f.IsNotSerialized : !f.IsDefined(typeof(SerializeField)))
						continue;
					yield return f;
				}
			}
		}

		/// <summary>One UIButton child per public button handler of the menu or part, named after it
		/// (not the overrides, such as onPressBackButton, which the controller calls).</summary>
		public static void Buttons(MonoBehaviour menu, ICollection<string> wired)
		{
			foreach (MethodInfo m in menu.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
			{
				if (m.DeclaringType != menu.GetType() || m.GetBaseDefinition() != m || m.GetParameters().Length != 0 || m.ReturnType != typeof(void))
					continue;
				if (!m.Name.StartsWith("onClick") && !m.Name.StartsWith("onPress") && !Handlers.Contains(m.Name))
					continue;
				if (wired.Contains(m.Name))
					continue;
				Wire(Add<UIButton>(m.Name, menu.transform), menu, m.Name);
			}
		}

		public static void Wire(UIButton button, MonoBehaviour target, string method)
		{
			button.onClick.Add(new EventDelegate(target, method));
		}
	}
}
