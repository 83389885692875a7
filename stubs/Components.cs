// Stand-in for Unity's built-in components and assets the scripts use: renderers, materials,
// textures and sprites, TextMesh, Animator, particles, Camera, Screen, 2D box colliders and audio.
// Nothing is drawn or played; each keeps the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine {

	public class Renderer : Component {
		bool enabledValue = true;
		Material materialValue;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		public Material material {
			get { return materialValue ?? (materialValue = new Material((Shader)null)); }
			set { materialValue = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object {
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset; name = source.name;
		}
	}

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		internal static Texture2D FromPng(string name, byte[] png) {
			if (png == null || png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return null;
			int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
			return new Texture2D(w, h) { name = name };
		}
	}
	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
		}
	}
	public class TextAsset : Object {
		public string text { get; internal set; }
	}
	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		/// <summary>
		/// This plays nothing here, while Unity plays the clip from a temporary audio source at the
		/// position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Animator : Behaviour {
		public float speed = 1f;
		public string state = "";
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}

	public class ParticleSystem : Component {
		public bool loop = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public class ParticleEmitter : Component {
		public bool emit = true;
		public bool enabled = true;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main {
			get {
				Camera first = null;
				foreach (GameObject g in EngineHost.SceneObjects) {
					if (!g.activeInHierarchy) continue;
					Camera c = g.GetComponent<Camera>();
					if (c == null || !c.enabled) continue;
					if (g.tag == "MainCamera") return c;
					// A camera not tagged MainCamera is kept as a fallback here, while Unity's
					// Camera.main returns null when no enabled camera has that tag.
					if (first == null) first = c;
				}
				return first;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			float h = Screen.height * rect.height, w = Screen.width * rect.width;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * w / h;
			Vector3 c = transform.position;
			return new Vector3(Screen.width * rect.x + (p.x - c.x + halfWidth) / (2 * halfWidth) * w,
				Screen.height * rect.y + (p.y - c.y + halfHeight) / (2 * halfHeight) * h, p.z - c.z);
		}
	}

	public class Collider2D : Behaviour {
	}
	public class BoxCollider2D : Collider2D {
		internal static readonly List<BoxCollider2D> all = new List<BoxCollider2D>();
		static int nextId;
		internal readonly int id = nextId++;
		public Vector2 size = Vector2.one;
		public Vector2 offset;
		internal Rect Bounds() {
			Vector3 s = transform.lossyScale, p = transform.position;
			float w = System.Math.Abs(size.x * s.x), h = System.Math.Abs(size.y * s.y);
			float cx = p.x + offset.x * s.x, cy = p.y + offset.y * s.y;
			return new Rect(cx - w / 2, cy - h / 2, w, h);
		}
	}
}
