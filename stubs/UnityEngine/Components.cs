// Stand-in for the Unity engine's built-in components: plain data that scripts read and set; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public static class Screen
	{
		/// <summary>
		/// These are fixed values that scripts may overwrite, unlike Unity, where Screen reports
		/// the real display and cannot be set this way.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
		public static float dpi = 326;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public int cullingMask = -1;
		public int eventMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		/// <summary>
		/// Empty in this stub, unlike Unity, which draws the camera's view.
		/// </summary>
		public void Render () { }

		public Vector3 ViewportToScreenPoint (Vector3 v)
		{
			return new Vector3((v.x * rect.width + rect.x) * Screen.width, (v.y * rect.height + rect.y) * Screen.height, v.z);
		}

		public Vector3 ScreenToViewportPoint (Vector3 p)
		{
			return new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z);
		}

		// The point in camera space at the viewport position, at depth z (a plain perspective or orthographic projection).
		Vector3 ViewportToCamera (Vector3 v, float z)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector3((v.x * 2 - 1) * h * aspect, (v.y * 2 - 1) * h, z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 v) { return transform.position + transform.rotation * ViewportToCamera(v, v.z); }

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			if (orthographic)
				return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
			return new Ray(transform.position, transform.rotation * ViewportToCamera(v, 1));
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		/// <summary>What the source was asked to play, in order (Play and PlayOneShot).</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		bool playing;
		float startedAt;

		public void Play ()
		{
			played.Add(clip);
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void PlayOneShot (AudioClip clip) { played.Add(clip); }

		public int timeSamples
		{
			get { return !playing || clip == null ? 0 : (int)((Time.realtimeSinceStartup - startedAt) * clip.frequency); }
		}

		public bool isPlaying { get { return playing && clip != null && (loop || timeSamples < clip.samples); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialValue;

		public Material material
		{
			// Every caller gets the stored object itself, so a material shared by several
			// renderers changes for all of them, unlike Unity, which gives this renderer its own
			// copy on first access.
			get { return materialValue ?? (materialValue = new Material()); }
			set { materialValue = value; }
		}

		// A clone draws with its own copy of the material it was cloned with.
		internal override void ResetState ()
		{
			base.ResetState();
			materialValue = materialValue?.Copy();
		}
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public float startWidth, endWidth;

		public void SetVertexCount (int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition (int index, Vector3 position) { positions[index] = position; }

		public void SetWidth (float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Vector2 pixelOffset;
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public int sortingOrder;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;

		/// <summary>
		/// The force is added straight to the velocity, with no mass or time step, unlike Unity,
		/// which applies it through the physics step.
		/// </summary>
		public void AddForce (Vector3 force) { velocity += force; }
	}
}
