// Stand-in for Unity's Resources and TextAsset (UnityEngine): prefabs the host registers, else text files from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

		public static void Register(string path, Object prefab)
		{
			if (prefab is GameObject go && go._inScene)
			{
				bool was = go.activeInHierarchy;
				go._inScene = false;
				go.Changed(was);
			}
			_assets[path] = prefab;
		}

		public static Object Load(string path)
		{
			if (_assets.TryGetValue(path, out var asset)) return asset;
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			// Any file with a matching name, the first by name order, loads as a TextAsset, unlike
			// Unity, which returns the imported type, such as a texture for an image.
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			if (file == null) return null;
			return _assets[path] = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
		}

		internal static void Reset() { _assets.Clear(); }
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;

		internal TextAsset(byte[] bytes) { _bytes = bytes; }

		public string text { get { return new UTF8Encoding(false).GetString(_bytes).TrimStart('\uFEFF'); } }
	}
}
