// UnityEngine.Material and Shader: plain stand-ins that keep their colour, textures and values only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();

		public Material(Shader shader) => this.shader = shader;

		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
			name = source?.name;
		}

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		public void CopyPropertiesFromMaterial(Material source)
		{
			if (source is null)
				return;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			foreach (var entry in source.m_values)
				m_values[entry.Key] = entry.Value;
		}

		public void SetColor(string name, Color value) => m_values[Shader.PropertyToID(name)] = value;

		public void SetFloat(string name, float value) => m_values[Shader.PropertyToID(name)] = value;

		public void SetFloat(int id, float value) => m_values[id] = value;

		public void SetTexture(int id, Texture value) => m_values[id] = value;

		public void SetTexture(string name, Texture value) => m_values[Shader.PropertyToID(name)] = value;

		public Texture GetTexture(int id) => m_values.TryGetValue(id, out object v) ? v as Texture : null;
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

		public static Shader Find(string name) => new Shader { name = name };
	}
}
