// Stand-in for Unity's Collider2D and BoxCollider2D (UnityEngine): enabled, offset, size and bounds; no physics.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
		public Vector2 center { get { return offset; } set { offset = value; } }

		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, offset), new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), 0));
			}
		}
	}
}
