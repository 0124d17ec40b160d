/*
 * Editor helper that builds a quad mesh from four child marker transforms. Start creates markers
 * at (0,0), (2,0), (1,1) and (0,1), named by their list position. CreateMesh reads the markers'
 * positions relative to this object, adds corner UVs and two triangles, subdivides the result, and
 * assigns it as the shared mesh. Start makes no markers when the list already holds some.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CreateCube : MonoBehaviour {

	public MeshFilter m_MeshFilter;
	public MeshRenderer m_MeshRenderer;
	public bool m_MiroredTriangle = false;

	public List<Transform> m_GroundVertexes = new List<Transform>();
	/// <summary>
	/// The cached fields are set when a component has to be added, and an empty filter field takes
	/// this object's filter. Otherwise the inspector references are used.
	/// </summary>
	void CheckComponents()
	{
		if(GetComponent<MeshRenderer>() == null)
		{
			gameObject.AddComponent<MeshRenderer>();
			m_MeshRenderer = GetComponent<MeshRenderer>();
		}
		if(GetComponent<MeshFilter>() == null)
		{
			gameObject.AddComponent<MeshFilter>();
			m_MeshFilter = GetComponent<MeshFilter>();
		}
		if(m_MeshFilter == null)
			m_MeshFilter = GetComponent<MeshFilter>();
	}

	void Start () {
		if (m_GroundVertexes.Count > 0)
			return;
		AddPoint(ref m_GroundVertexes, new Vector3(0, 0, 0), IconManager.LabelIcon.Gray);
		AddPoint(ref m_GroundVertexes, new Vector3(2, 0, 0), IconManager.LabelIcon.Gray);
		AddPoint(ref m_GroundVertexes, new Vector3(1, 1, 0), IconManager.LabelIcon.Gray);
		AddPoint(ref m_GroundVertexes, new Vector3(0, 1, 0), IconManager.LabelIcon.Gray);
	}

	/// <summary>
	/// Linear interpolation A + (B − A)·t. For example, A(0,0), B(2,0) and t = 0.5 give (1,0).
	/// </summary>
	Vector3 GetPointOnLineWithFactor(Vector3 A, Vector3 B, Vector3 P, float t)
	{
		Vector3 tmpPos = (B - A);
		tmpPos = A + (tmpPos * t);
		return tmpPos;
	}

	void AddPoint(ref List<Transform> list, Vector3 pos, IconManager.LabelIcon icon)
	{
		GameObject g = new GameObject();
		list.Add(g.transform);
		g.name = list.Count.ToString();
		g.transform.parent = gameObject.transform;
		g.transform.localPosition = pos;

		IconManager.SetIcon(g, icon);
	}

	public void CreateMesh()
	{
		// The offset is taken from this object's world position only, without its rotation or
		// scale. Exactly four markers are expected, to match the four UVs.
		var vertices = m_GroundVertexes.Select(x => x.position - transform.position).ToArray();

		Vector2[] uvs = new Vector2[4];
		int[] triangles = new int[6]; 

		uvs[0] = new Vector2(0, 0);
		uvs [1] = new Vector2 (1, 0);
		uvs [2] = new Vector2(1, 1);
		uvs [3] = new Vector2(0, 1);

		// The two options split the quad along different diagonals: 0–2 when mirrored, 1–3
		// otherwise.
		if (m_MiroredTriangle) {

			triangles[0] = 0;
			triangles[1] = 2;
			triangles[2] = 1;

			triangles[3] = 0;
			triangles[4] = 3;
			triangles[5] = 2;
		}
		else {
			triangles [0] = 3;
			triangles [1] = 1;
			triangles [2] = 0;

			triangles [3] = 3;
			triangles [4] = 2;
			triangles [5] = 1;
		}
			

		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uvs.ToArray();
		mesh.triangles = triangles.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		CheckComponents();
		MeshHelper.Subdivide(mesh, 6);
		m_MeshFilter.sharedMesh = mesh;
	}

}
