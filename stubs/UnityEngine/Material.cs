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

		/// <summary>Only the main colour ("_Color") is kept.</summary>
		public void SetColor(string name, Color value)
		{
			if (name == "_Color")
				color = value;
		}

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
