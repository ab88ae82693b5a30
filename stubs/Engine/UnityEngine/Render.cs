// Stand-in for Unity's rendering types (renderers, materials, shaders, textures, meshes, camera, cursor): keeps values,
// combines meshes and maps camera points for real, draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	// Each renderer starts with one blank material, standing in for the one its prefab would hold.
	// Reading `material(s)` gives this renderer its own copies first, as in Unity.
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] mMats = { new Material(Shader.Find("Diffuse")) };
		bool mOwn;

		public Material[] sharedMaterials { get { return (Material[])mMats.Clone(); } set { mMats = value == null ? new Material[0] : (Material[])value.Clone(); mOwn = false; } }
		public Material sharedMaterial { get { return mMats.Length > 0 ? mMats[0] : null; } set { sharedMaterials = new[] { value }; } }
		public Material[] materials
		{
			get
			{
				if (!mOwn) { mMats = Array.ConvertAll(mMats, m => m == null ? null : new Material(m)); mOwn = true; }
				return (Material[])mMats.Clone();
			}
			set { sharedMaterials = value; mOwn = true; }
		}
		public Material material { get { Material[] m = materials; return m.Length > 0 ? m[0] : null; } set { materials = new[] { value }; } }
	}

	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> sAll = new Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader here, created on first request and shared after that; Unity
		/// returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!sAll.TryGetValue(name, out s)) sAll[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader; mainTexture = source.mainTexture; name = source.name;
			mColors = new Dictionary<string, Color>(source.mColors);
		}
		public void SetColor(string property, Color color) { mColors[property] = color; }
		public Color GetColor(string property) { Color c; mColors.TryGetValue(property, out c); return c; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	// Blank pixels: ReadPixels reads nothing, EncodeToPNG gives a valid blank PNG of the texture's size.
	public class Texture2D : Texture
	{
		public TextureFormat format;
		public static readonly Texture2D whiteTexture = new Texture2D(4, 4);
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; this.format = format; }

		public void Apply() { }
		public void ReadPixels(Rect source, int destX, int destY) { }

		public byte[] EncodeToPNG()
		{
			int bpp = format == TextureFormat.RGB24 ? 3 : 4, w = Math.Max(width, 1), h = Math.Max(height, 1);
			MemoryStream z = new MemoryStream(), o = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(new byte[(w * bpp + 1) * h]);
			o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] hd = new byte[13];
			Be(hd, 0, (uint)w); Be(hd, 4, (uint)h); hd[8] = 8; hd[9] = (byte)(bpp == 3 ? 2 : 6);
			Chunk(o, "IHDR", hd); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		static void Be(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

		static void Chunk(Stream o, string type, byte[] data)
		{
			byte[] n = new byte[4], t = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type).CopyTo(t, 0); data.CopyTo(t, 4);
			uint c = 0xFFFFFFFF;
			foreach (byte x in t) { c ^= x; for (int k = 0; k < 8; k++) c = (c >> 1) ^ (0xEDB88320u & (uint)-(int)(c & 1)); }
			Be(n, 0, (uint)data.Length); o.Write(n);
			o.Write(t);
			Be(n, 0, ~c); o.Write(n);
		}

		// Shelf packing, tallest first; this texture becomes the power-of-two atlas and the rects (0..1, in input
		// order) say where each texture went. A null texture takes no space.
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			int n = textures.Length, area = 0, maxW = 1;
			int[] px = new int[n], py = new int[n], order = new int[n];
			Func<int, int> W = i => textures[i] == null ? 0 : textures[i].width, H = i => textures[i] == null ? 0 : textures[i].height;
			for (int i = 0; i < n; i++) { order[i] = i; area += (W(i) + padding) * (H(i) + padding); maxW = Math.Max(maxW, W(i)); }
			Array.Sort(order, (a, b) => H(b) != H(a) ? H(b) - H(a) : a - b);
			int aw = Pow2(Math.Max(maxW, (int)Math.Ceiling(Math.Sqrt(area)))), x = 0, y = 0, row = 0;
			foreach (int i in order)
			{
				if (x > 0 && x + W(i) > aw) { y += row; x = 0; row = 0; }
				px[i] = x; py[i] = y;
				x += W(i) + padding; row = Math.Max(row, H(i) + padding);
			}
			width = aw; height = Pow2(Math.Max(y + row, 1));
			Rect[] r = new Rect[n];
			for (int i = 0; i < n; i++) r[i] = new Rect(px[i] / (float)width, py[i] / (float)height, W(i) / (float)width, H(i) / (float)height);
			return r;
		}

		static int Pow2(int v) { int p = 1; while (p < v) p <<= 1; return p; }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public Bounds bounds;
		List<int[]> mSubs = new List<int[]> { new int[0] };

		public int vertexCount { get { return vertices.Length; } }
		public int subMeshCount { get { return mSubs.Count; } }
		public int[] triangles
		{
			get { var all = new List<int>(); foreach (int[] s in mSubs) all.AddRange(s); return all.ToArray(); }
			set { mSubs = new List<int[]> { value ?? new int[0] }; }
		}

		// Appends each instance's vertices (moved by its matrix when useMatrices), uv and bone weights; the
		// triangles of its sub-mesh are shifted by the vertices already added and become one sub-mesh, or one each.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var v = new List<Vector3>(); var uvs = new List<Vector2>(); var bw = new List<BoneWeight>();
			var subs = new List<int[]>(); var merged = new List<int>();
			bool anyUv = false, anyBw = false;
			foreach (CombineInstance c in combine)
			{
				Mesh m = c.mesh;
				if (m == null) continue;
				int off = v.Count;
				for (int i = 0; i < m.vertices.Length; i++)
				{
					v.Add(useMatrices ? c.transform.MultiplyPoint3x4(m.vertices[i]) : m.vertices[i]);
					uvs.Add(i < m.uv.Length ? m.uv[i] : new Vector2());
					bw.Add(i < m.boneWeights.Length ? m.boneWeights[i] : new BoneWeight());
				}
				anyUv |= m.uv.Length > 0; anyBw |= m.boneWeights.Length > 0;
				int[] t = c.subMeshIndex < m.mSubs.Count ? Array.ConvertAll(m.mSubs[c.subMeshIndex], i => i + off) : new int[0];
				if (mergeSubMeshes) merged.AddRange(t); else subs.Add(t);
			}
			vertices = v.ToArray();
			uv = anyUv ? uvs.ToArray() : new Vector2[0];
			boneWeights = anyBw ? bw.ToArray() : new BoneWeight[0];
			if (mergeSubMeshes || subs.Count == 0) subs = new List<int[]> { merged.ToArray() };
			mSubs = subs;
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 lo = vertices[0], hi = vertices[0];
			foreach (Vector3 p in vertices)
			{
				lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
				hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
			}
			bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	// Maps points with the camera's position and rotation (its scale ignored) and the full screen: orthographic
	// cameras by orthographicSize, perspective ones by fieldOfView. Screen z is the distance along the view.
	public class Camera : Behaviour
	{
		static readonly List<Camera> sOn = new List<Camera>();
		public float orthographicSize = 5f, fieldOfView = 60f;
		public bool orthographic;
		float mAspect = -1f;

		public float aspect { get { return mAspect > 0 ? mAspect : (float)Screen.width / Screen.height; } set { mAspect = value; } }

		// The first enabled camera, on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in sOn) if (c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		void OnEnable() { if (!sOn.Contains(this)) sOn.Add(this); }
		void OnDisable() { sOn.Remove(this); }

		Vector2 Half(float z)
		{
			float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 e = Half(l.z);
			return new Vector3((l.x / e.x + 1) * 0.5f * Screen.width, (l.y / e.y + 1) * 0.5f * Screen.height, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector2 e = Half(s.z);
			Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * e.x, (s.y / Screen.height * 2 - 1) * e.y, s.z);
			return transform.position + transform.rotation * l;
		}

		// Starts on the near plane (0.3).
		public Ray ScreenPointToRay(Vector3 s)
		{
			s.z = 0.3f;
			Vector3 o = ScreenToWorldPoint(s);
			return new Ray(o, orthographic ? transform.rotation * Vector3.forward : o - transform.position);
		}
	}

	public enum CursorMode { Auto }

	public static class Cursor
	{
		public static Texture2D sTexture;
		/// <summary>
		/// Only the texture is kept; the hotspot and the mode are ignored, while Unity uses the
		/// hotspot as the click point of the cursor image.
		/// </summary>
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { sTexture = texture; }
	}
}
