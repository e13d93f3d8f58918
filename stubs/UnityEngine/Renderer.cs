// Stand-in for Unity's Renderer, SpriteRenderer, Sprite and ParticleSystem (UnityEngine): state only, no drawing.
namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name = "Sprite", float width = 1f, float height = 1f)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		}

		public Bounds bounds { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		/// <summary>
		/// Bounds use position and lossy scale but ignore rotation, unlike Unity, whose
		/// Renderer.bounds encloses the rotated sprite.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				if (!sprite) return base.bounds;
				var s = transform.lossyScale;
				var b = sprite.bounds;
				return new Bounds(transform.position + Vector3.Scale(s, b.center), Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), b.size));
			}
		}
	}

	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component { }
}
