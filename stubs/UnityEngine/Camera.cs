// Stand-in for Unity's Camera (UnityEngine): an orthographic view of a given size.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
	}
}
