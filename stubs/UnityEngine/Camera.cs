// Rendering components (Camera, Renderer): plain stand-ins that keep state only; Renderer.bounds is what the host sets.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main => FindObjectOfType<Camera>();

		public float fieldOfView { get; set; } = 60f;

		public float orthographicSize { get; set; } = 5f;

		public bool orthographic { get; set; }

		public int cullingMask { get; set; } = -1;

		public float depth { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public Bounds bounds { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}
}
