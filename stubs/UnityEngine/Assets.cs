// Stand-in for the Unity engine's assets: textures, materials, shaders, meshes and clips as plain data.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D () { }

		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		// As the engine, a read past the active render target (else the screen) or past this texture is an error.
		public void ReadPixels (Rect source, int destX, int destY)
		{
			// Only the bounds are checked here and no pixels are copied, unlike Unity, which
			// copies the read area into the texture.
			int w = (int)source.width, h = (int)source.height;
			RenderTexture from = RenderTexture.active;
			if (source.x < 0 || source.y < 0 || (int)source.x + w > (from != null ? from.width : Screen.width)
				|| (int)source.y + h > (from != null ? from.height : Screen.height) || destX + w > width || destY + h > height)
				Debug.LogError("Trying to read pixel out of bounds");
		}

		/// <summary>
		/// Empty in this stub; in Unity, Apply uploads the changed pixels to the graphics card.
		/// </summary>
		public void Apply () { }

		// Nothing is rendered here, so the picture is empty.
		public byte[] EncodeToPNG () { return new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture () { }

		public RenderTexture (int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		// One shader object per name, as the engine hands back.
		public static Shader Find (string name)
		{
			// Any name gives a shader here, even one that does not exist, unlike Unity, which
			// returns null for a shader it cannot find.
			if (!found.TryGetValue(name, out Shader shader))
				found[name] = shader = new Shader { name = name };
			return shader;
		}

		public static void WarmupAllShaders () { }
	}

	/// <summary>A material keeps its shader, textures, colours, vectors and floats.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;

		T Get<T> (string name) { return properties.TryGetValue(name, out object v) ? (T)v : default(T); }

		internal Material Copy ()
		{
			Material copy = new Material { name = name, shader = shader };
			foreach (KeyValuePair<string, object> p in properties)
				copy.properties[p.Key] = p.Value;
			return copy;
		}

		public float GetFloat (string name) { return Get<float>(name); }
		public void SetFloat (string name, float value) { properties[name] = value; }
		public Color GetColor (string name) { return Get<Color>(name); }
		public void SetColor (string name, Color value) { properties[name] = value; }
		public Texture GetTexture (string name) { return Get<Texture>(name); }
		public void SetTexture (string name, Texture value) { properties[name] = value; }
		public void SetVector (string name, Vector4 value) { properties[name] = value; }
		public void SetTextureOffset (string name, Vector2 value) { properties[name + "_Offset"] = value; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get<Vector2>("_MainTex_Offset"); } set { SetTextureOffset("_MainTex", value); } }
	}

	public class Mesh : Object { }

	public class Sprite : Object { }

	public class AudioClip : Object
	{
		public int samples;
		public int frequency = 44100;
	}
}
