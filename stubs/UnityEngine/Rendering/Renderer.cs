// Stand-in for the Unity engine: renderers (Renderer, SpriteRenderer, MeshRenderer, LineRenderer), TextMesh, MeshFilter and Mesh; they record their state, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Shared;
		int m_InstancedBy;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_Shared; }
			set { m_Shared = value; m_InstancedBy = 0; }
		}

		// As in Unity: the first read makes this renderer its own copy of the shared material
		// (a clone made by Instantiate shares the original's copy until it reads its own).
		public Material material
		{
			get
			{
				if (m_InstancedBy != GetInstanceID())
				{
					m_Shared = m_Shared != null ? new Material(m_Shared) { name = m_Shared.name + " (Instance)" } : new Material((Shader)null) { name = "Default-Material (Instance)" };
					m_InstancedBy = GetInstanceID();
				}
				return m_Shared;
			}
			set { m_Shared = value; m_InstancedBy = GetInstanceID(); }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public Vector2 size { get; set; }

		// The sprite's local bounds, scaled by the transform's lossy scale and moved to its position (rotation ignored).
		public override Bounds bounds
		{
			get
			{
				Vector3 p = transform.position;
				if (sprite == null) return new Bounds(p, Vector3.zero);
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 c = new Vector3(b.center.x * s.x, b.center.y * s.y, b.center.z * s.z);
				Vector3 size = new Vector3(Mathf.Abs(b.size.x * s.x), Mathf.Abs(b.size.y * s.y), Mathf.Abs(b.size.z * s.z));
				return new Bounds(p + c, size);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> m_Positions = new List<Vector3>();

		public bool useWorldSpace { get; set; } = true;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;

		public int positionCount
		{
			get { return m_Positions.Count; }
			set
			{
				while (m_Positions.Count > value) m_Positions.RemoveAt(m_Positions.Count - 1);
				while (m_Positions.Count < value) m_Positions.Add(Vector3.zero);
			}
		}

		public void SetVertexCount(int count) { positionCount = count; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices != null ? vertices.Length : 0; } }

		// Nothing is lit, so no normals are kept.
		public void RecalculateNormals() { }

		public void RecalculateBounds()
		{
			if (vertexCount == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (var v in vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
	}
}
