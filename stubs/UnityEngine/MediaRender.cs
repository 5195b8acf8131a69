// Stand-in for the Unity engine: renderers, materials, shaders, textures, meshes, lights, graphics and gizmos.
// They hold their values and draw nothing; SystemInfo answers as a capable machine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool on = true;
		Material[] mats = new Material[0];
		public bool enabled { get { return on; } set { on = value; } }
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { sharedMaterials = new Material[] { value }; } }
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }
		// Like Unity: the first get copies the shared materials into this renderer's own instances
		// (a renderer without any gets a blank one)
		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { sharedMaterial = value; }
		}
		public Material[] materials
		{
			get
			{
				if (mats.Length == 0) mats = new Material[] { new Material((Shader)null) { owner = this, name = "Default-Diffuse" } };
				bool own = true;
				foreach (Material m in mats) if (m != null && m.owner != this) own = false;
				if (!own)
				{
					Material[] n = new Material[mats.Length];
					for (int i = 0; i < n.Length; i++)
					{
						Material m = mats[i];
						n[i] = m == null || m.owner == this ? m : new Material(m) { owner = this, name = m.name + " (Instance)" };
					}
					mats = n;
				}
				return (Material[])mats.Clone();
			}
			set { sharedMaterials = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	// Once autodestruct is on and it has no parent, its object goes after `time` seconds (the trail fades)
	public class TrailRenderer : Renderer
	{
		public float time = 5;
		public bool autodestruct;
		float detached;
		void Update()
		{
			if (!autodestruct || transform.parent != null) { detached = 0; return; }
			detached += Time.deltaTime;
			if (detached >= time) Object.Destroy(gameObject);
		}
	}

	public class Material : Object
	{
		internal Renderer owner;
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		object Get(string n, object def) { object v; return props.TryGetValue(n, out v) ? v : def; }
		/// <summary>
		/// True only for names set on this material or copied from its source material; Unity
		/// answers from the properties the shader declares, whether or not they were set.
		/// </summary>
		public bool HasProperty(string n) { return props.ContainsKey(n); }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { object v = Get(n, Color.white); return v is Color ? (Color)v : v is Vector4 ? (Color)(Vector4)v : Color.white; }
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		public void SetFloat(string n, float f) { props[n] = f; }
		public void SetTexture(string n, Texture t) { props[n] = t; }
	}

	public class Shader : Object
	{
		static Dictionary<string, object> globals = new Dictionary<string, object>();
		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		internal static void Reset() { globals.Clear(); found.Clear(); }
		internal Shader(string name) { this.name = name; }
		// The shader of that name (all shaders exist here; one object per name)
		public static Shader Find(string name)
		{
			Shader s;
			// Unity returns null for a shader name it cannot find; here any name gives a shader,
			// so a null check on the result never succeeds.
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader(name);
			return s;
		}
		public static void SetGlobalFloat(string n, float v) { globals[n] = v; }
		public static void SetGlobalColor(string n, Color v) { globals[n] = v; }
		public static void SetGlobalVector(string n, Vector4 v) { globals[n] = v; }
		public static void SetGlobalTexture(string n, Texture v) { globals[n] = v; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, RGB565 = 4, ARGB4444, ARGB1555, Default }

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;
		public bool isPowerOfTwo;
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{ this.width = width; this.height = height; this.depth = depth; this.format = format; }
		public static RenderTexture GetTemporary(int width, int height) { return GetTemporary(width, height, 0, RenderTextureFormat.ARGB32); }
		public static RenderTexture GetTemporary(int width, int height, int depth) { return GetTemporary(width, height, depth, RenderTextureFormat.ARGB32); }
		public static RenderTexture GetTemporary(int width, int height, int depth, RenderTextureFormat format)
		{ return new RenderTexture(width, height, depth, format); }
		/// <summary>
		/// Does nothing, and GetTemporary builds a new texture on every call instead of reusing
		/// released ones from a pool as Unity does.
		/// </summary>
		public static void ReleaseTemporary(RenderTexture t) { }
	}

	// Draws nothing
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class GL
	{
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public struct BoneWeight
	{
		public int boneIndex0;
		public float weight0;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public Bounds bounds;
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		// Area-weighted face normals summed per vertex
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// These are fixed answers, where Unity reports the capabilities of the hardware it runs
		/// on.
		/// </summary>
		public static bool supportsRenderTextures { get { return true; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsShadows { get { return true; } }
		public static int graphicsShaderLevel { get { return 30; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static bool SupportsRenderTextureFormat(RenderTextureFormat f) { return true; }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1, range = 10;
	}

	// Editor drawing: nothing
	public static class Gizmos
	{
		public static Color color;
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
