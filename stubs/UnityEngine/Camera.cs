// Rendering components (Camera, Renderer): plain stand-ins that keep state only (a camera renders nothing); Renderer.bounds is what the host sets; the camera's screen/world projection is real.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The camera tagged MainCamera, else the first camera.</summary>
		public static Camera main => System.Linq.Enumerable.FirstOrDefault(FindObjectsOfType<Camera>(), c => c.CompareTag("MainCamera")) ?? FindObjectOfType<Camera>();

		public float fieldOfView { get; set; } = 60f;

		public float farClipPlane { get; set; } = 1000f;

		public float orthographicSize { get; set; } = 5f;

		public bool orthographic { get; set; }

		public float depth { get; set; }

		public RenderTexture targetTexture { get; set; }

		/// <summary>Nothing is drawn.</summary>
		public void Render()
		{
		}

		public DepthTextureMode depthTextureMode { get; set; }

		public float aspect => (float)Screen.width / Screen.height;

		private float TanHalfFov => (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		/// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = position.x / Screen.width * 2f - 1f, y = position.y / Screen.height * 2f - 1f;
			if (orthographic)
				return new Ray(transform.TransformPoint(new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0f)), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(x * TanHalfFov * aspect, y * TanHalfFov, 1f));
		}

		/// <summary>The world point at the screen point (pixels) and depth z before the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = position.x / Screen.width * 2f - 1f, y = position.y / Screen.height * 2f - 1f, z = position.z;
			Vector3 local = orthographic
				? new Vector3(x * orthographicSize * aspect, y * orthographicSize, z)
				: new Vector3(x * z * TanHalfFov * aspect, y * z * TanHalfFov, z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>The screen point (pixels) of a world point; z is its depth before the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = orthographic ? local.x / (orthographicSize * aspect) : local.x / (local.z * TanHalfFov * aspect);
			float y = orthographic ? local.y / orthographicSize : local.y / (local.z * TanHalfFov);
			return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, local.z);
		}

		public void AddCommandBuffer(Rendering.CameraEvent evt, Rendering.CommandBuffer buffer) => buffer.Attached = true;

		public void RemoveCommandBuffer(Rendering.CameraEvent evt, Rendering.CommandBuffer buffer) => buffer.Attached = false;
	}

	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1,
		DepthNormals = 2,
		MotionVectors = 4
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public Bounds bounds { get; set; }

		public Material sharedMaterial { get => m_Materials.Length == 0 ? null : m_Materials[0]; set => material = value; }

		[SerializeField]
		private Material[] m_Materials = new Material[0];

		public Material[] materials { get => m_Materials; set => m_Materials = value; }

		/// <summary>The renderer's first material (made when it has none).</summary>
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0)
					m_Materials = new[] { new Material((Shader)null) };
				return m_Materials[0];
			}
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public string sortingLayerName { get; set; } = "Default";
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}
}
