// Stand-in for Unity's Camera (UnityEngine): an orthographic view; the main camera and its size.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> _all = new List<Camera>();

		public Camera() { _all.Add(this); }

		public static Camera main
		{
			get
			{
				_all.RemoveAll(c => !c);
				return _all.FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);
			}
		}

		public float orthographicSize { get; set; } = 5f;
	}
}
