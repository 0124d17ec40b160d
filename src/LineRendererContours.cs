/*
 * Draws a closed outline through a list of transforms, using a LineRenderer on this object and
 * adding one if absent. SetVertices replaces the stored points, and CreateContours writes them as
 * offsets from this transform.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class LineRendererContours : MonoBehaviour
{
	LineRenderer m_Contour;
	List<Transform> m_Vertices = new List<Transform>();

	public void SetVertices(List<Transform> verts)
	{
		ClearPoints();

		for (int i = 0; i < verts.Count; i++)
		{
			m_Vertices.Add(verts[i]);
		}
	}

	public void CreateContours()
	{
		CheckComponents();

		m_Contour.useWorldSpace = false;
		// One extra position repeats the first vertex to close the loop, so three vertices give
		// four positions.
		m_Contour.SetVertexCount(m_Vertices.Count + 1); 
		m_Contour.SetWidth(0.1f, 0.1f);

		for (int i = 0; i < m_Vertices.Count; i++)
		{
			m_Contour.SetPosition(i, m_Vertices[i].position - transform.position);
		}

		m_Contour.SetPosition(m_Vertices.Count, m_Vertices[0].position - transform.position);
	}

	public void ClearPoints()
	{
		m_Vertices.Clear();
		CheckComponents();
		m_Contour.SetVertexCount(0);
	}

	/// <summary>
	/// Resolves the LineRenderer once and caches it, so either public method can be called first.
	/// </summary>
	void CheckComponents()
	{
		if (m_Contour != null)
			return;

		if (gameObject.GetComponent<LineRenderer>() == null)
		{
			m_Contour = gameObject.AddComponent<LineRenderer>();
		}
		else
		{
			m_Contour = GetComponent<LineRenderer>();
		}
	}
}
