// Stand-in for Unity's rendering and sound holders (UnityEngine): Renderer, MeshRenderer, LineRenderer, Material, Mesh,
// MeshFilter, Texture, Texture2D, GUIText, AudioSource, AudioClip, Gizmos. They hold values; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { values = new Dictionary<string, object>(source.values); name = source.name; }
		public void SetColor(string name, Color color) { values[name] = color; }
		public void SetTexture(string name, Texture texture) { values[name] = texture; }
		public Texture GetTexture(string name) => values.TryGetValue(name, out object v) ? (Texture)v : null;
	}

	/// <summary>A blank texture: only its size.</summary>
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] u = new Vector2[0];
		int[] t = new int[0];
		static T[] copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

		/// <summary>Arrays are copied in and out, as in Unity.</summary>
		public Vector3[] vertices { get { return copy(v); } set { v = copy(value); RecalculateBounds(); } }
		public Vector2[] uv { get { return copy(u); } set { u = copy(value); } }
		public Vector3[] normals { get { return copy(n); } set { n = copy(value); } }
		public int[] triangles { get { return copy(t); } set { t = copy(value); RecalculateBounds(); } }
		public Bounds bounds;

		public void Clear() { v = new Vector3[0]; n = new Vector3[0]; u = new Vector2[0]; t = new int[0]; }
		public void Optimize() { }

		public void RecalculateBounds()
		{
			bounds = default;
			for (int i = 0; i < v.Length; i++) if (i == 0) bounds = new Bounds(v[0], Vector3.zero); else bounds.Encapsulate(v[i]);
		}

		/// <summary>Each vertex gets the normalized sum of its triangles' normals.</summary>
		public void RecalculateNormals()
		{
			n = new Vector3[v.Length];
			for (int k = 0; k + 2 < t.Length; k += 3)
			{
				Vector3 f = Vector3.Cross(v[t[k + 1]] - v[t[k]], v[t[k + 2]] - v[t[k]]);
				for (int j = 0; j < 3; j++) n[t[k + j]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>A new empty mesh is made when there is none, as in Unity.</summary>
		public Mesh mesh { get { return sharedMesh ??= new Mesh(); } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[System.NonSerialized] bool own, visible;
		/// <summary>Whether its position lies inside an enabled orthographic camera's view (checked after LateUpdate).</summary>
		public bool isVisible => visible;

		/// <summary>Sends OnBecameVisible/OnBecameInvisible to the object of each active renderer whose isVisible changed.</summary>
		internal static void CheckVisibility()
		{
			Camera[] cams = System.Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled && c.orthographic);
			foreach (Renderer r in FindObjectsOfType<Renderer>()) {
				bool v = System.Array.Exists(cams, c => {
					Vector3 s = c.WorldToScreenPoint(r.transform.position);
					return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height && s.z >= c.nearClipPlane && s.z <= c.farClipPlane;
				});
				if (v == r.visible) continue;
				r.visible = v;
				r.gameObject.SendMessage(v ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
			}
		}
		/// <summary>This renderer's own copy of its material (a blank one if it has none), made on first use as in Unity.</summary>
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public float startWidth, endWidth;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
	}

	public class GUIText : Behaviour
	{
		public string text;
		Material mat;
		public Material material { get { return mat ??= new Material(); } set { mat = value; } }
	}

	public class AudioClip : Object { }

	/// <summary>Records what it was told to play; isPlaying stays true until Stop; oneShots keeps each clip played one-shot.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public float volume = 1, pitch = 1;
		public bool mute, loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { oneShots.Add(clip); }
	}

	/// <summary>Records the lines drawn (wire cubes as their 12 edges), in world space through matrix.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>Stand-in only: every line drawn, until the host clears it.</summary>
		public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((matrix.MultiplyPoint3x4(from), matrix.MultiplyPoint3x4(to), color)); }

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
			var box = new Bounds(center, size);
			for (int i = 0; i < 8; i++)
				for (int bit = 1; bit < 8; bit <<= 1)
					if ((i & bit) == 0) DrawLine(box.Corner(i), box.Corner(i | bit));
		}
	}
}
