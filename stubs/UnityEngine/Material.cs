// UnityEngine.Material and Shader: plain stand-ins that keep their colour and texture only; shader property names get ids.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material(Shader shader) => this.shader = shader;

		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
			name = source?.name;
		}

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();

		/// <summary>The main colour ("_Color") is the material's colour.</summary>
		public void SetColor(string name, Color value)
		{
			m_colors[name] = value;
			if (name == "_Color")
				color = value;
		}

		public Color GetColor(string name) => m_colors.TryGetValue(name, out Color value) ? value : default;

		public void SetFloat(string name, float value) => m_floats[name] = value;

		public float GetFloat(string name) => m_floats.TryGetValue(name, out float value) ? value : 0f;

		public void CopyPropertiesFromMaterial(Material source)
		{
			if (source is null)
				return;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

		public static int PropertyToID(string name)
		{
			if (!s_ids.TryGetValue(name, out int id))
				s_ids[name] = id = s_ids.Count + 1;
			return id;
		}
	}
}
