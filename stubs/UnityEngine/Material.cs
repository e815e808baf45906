// Part of the engine stand-in: stands in for the engine's Material, holding the textures and colours set on it by
// property name.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>How a surface is drawn: its shader's textures and colours, by property name.</summary>
	public class Material : Object
	{
		private readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		/// <summary>A material from a shader's source (no shader is compiled here).</summary>
		public Material(string contents)
		{
		}

		/// <summary>The texture of that property, or null.</summary>
		public Texture GetTexture(string propertyName)
		{
			Texture texture;
			m_textures.TryGetValue(propertyName, out texture);
			return texture;
		}

		/// <summary>The main texture (the "_MainTex" property).</summary>
		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			m_textures[propertyName] = texture;
		}

		public void SetColor(string propertyName, Color color)
		{
			m_colors[propertyName] = color;
		}
	}
}
