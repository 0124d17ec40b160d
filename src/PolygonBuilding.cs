/*
 * Edit-mode tool that builds a filled ground mesh and a rounded outline from ground point
 * transforms. CreateRoundCorners replaces each corner of m_GroundVertexes with three new child
 * points and draws them as a closed contour through LineRendererContours. CreateMesh triangulates
 * any ordered point list with Poly2Tri, using local x and y, and assigns a mesh whose UVs stretch
 * its bounding box to 0..1. CheckComponents supplies the MeshRenderer and MeshFilter on demand,
 * and Reset destroys the ground points and those components.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


[ExecuteInEditMode]
public class PolygonBuilding : MonoBehaviour
{
	public List<Transform> m_GroundVertexes = new List<Transform>();
	public List<Transform> m_RoundedGroundVertexes = new List<Transform>();
	public MeshFilter m_MeshFilter;
	public MeshRenderer m_MeshRenderer;

	public bool m_ShowOutline = true;
	bool m_EnabledIcons = true;
    public float m_Offset = 0.1f;


	/// <summary>
	/// Adds each component only when it is missing and stores the new one in its field; an empty
	/// filter field takes the filter already there.
	/// </summary>
	void CheckComponents(){
		if(GetComponent<MeshRenderer>() == null){
			gameObject.AddComponent<MeshRenderer>();
			m_MeshRenderer = GetComponent<MeshRenderer>();
		}
		
		if(GetComponent<MeshFilter>() == null){
			gameObject.AddComponent<MeshFilter>();
			m_MeshFilter = GetComponent<MeshFilter>();
		}
		if(m_MeshFilter == null)
			m_MeshFilter = GetComponent<MeshFilter>();
	}

	public void AddPolyPoint(){
		AddPoint(ref m_GroundVertexes, IconManager.LabelIcon.Gray);
	}

	void AddPoint(ref List<Transform> list, IconManager.LabelIcon icon){
	}
	

	/// <summary>
	/// The contour lives on a new child placed 0.1 along local z from the polygon.
	/// </summary>
	public void CreateContour(List<Transform> points){

		GameObject go = new GameObject();
		go.transform.SetParent(transform);
		go.transform.localPosition = new Vector3(0,0,0.1f);
		LineRendererContours lr = go.AddComponent<LineRendererContours>();
		lr.SetVertices(points);
		lr.CreateContours();
	}

    /// <summary>
    /// For each corner it makes three points: one m_Offset back toward the previous vertex, one
    /// m_Offset toward the next, and a middle point 60% of the way from the corner to their
    /// midpoint. The corner itself is not kept. An edge shorter than m_Offset puts the point on the
    /// neighbouring vertex, because of the clamp.
    /// </summary>
    public void CreateRoundCorners(){

        Transform firstTransform = null;
        int j = 0;
        m_RoundedGroundVertexes.Clear();

        for(int i=0; i<m_GroundVertexes.Count; i++){

            // C# % keeps the sign, so i = 0 gives -1, which is corrected below; with 4 points that
            // becomes index 3.
            int _previousIndex = (i - 1)%m_GroundVertexes.Count;
            int _currentIndex = (i)%m_GroundVertexes.Count;
            int _nextIndex = (i + 1)%m_GroundVertexes.Count;

            if(_previousIndex <0)
                _previousIndex = m_GroundVertexes.Count + _previousIndex;          

            // Example: corner (1,0), previous (0,0), offset 0.1 gives a leading point at (0.9,0).
            GameObject _firstGo = new GameObject();
            _firstGo.transform.position = m_GroundVertexes[_currentIndex].position  
                              - Vector3.ClampMagnitude(
                                m_GroundVertexes[_currentIndex].position - m_GroundVertexes[_previousIndex].position,
                                m_Offset);
            _firstGo.transform.SetParent(transform);
            _firstGo.name = j.ToString();
            j++;


            GameObject _secondGo = new GameObject();
            _secondGo.transform.position = m_GroundVertexes[_currentIndex].position  
                              - Vector3.ClampMagnitude(
                                m_GroundVertexes[_currentIndex].position - m_GroundVertexes[_nextIndex].position,
                               m_Offset);
            _secondGo.transform.SetParent(transform);
            _secondGo.name = j.ToString();
            j++;


            // Example: corner (1,0), leading (0.9,0), trailing (1,0.1) give average (0.95,0.05),
            // and the lerp at 0.6 lands on (0.97,0.03).
            GameObject _middleGo = new GameObject();
            Vector3 _average = (_firstGo.transform.position + _secondGo.transform.position) /2.0f;          
            _middleGo.transform.position = Vector3.Lerp(m_GroundVertexes[_currentIndex].position, _average,0.6f);
            _middleGo.transform.SetParent(transform);
            _middleGo.name = j.ToString();
            j++;

            // The leading point of corner 0 is held back, so the list runs middle, trailing, then
            // leading of the next corner. The names keep creation order, not list order.
            if(i != 0)
                m_RoundedGroundVertexes.Add(_firstGo.transform);
            else
                firstTransform = _firstGo.transform;

            m_RoundedGroundVertexes.Add(_middleGo.transform);
            m_RoundedGroundVertexes.Add(_secondGo.transform);
        }

        // Appending corner 0's leading point last closes the loop next to its middle point; N
        // corners give 3N points.
        m_RoundedGroundVertexes.Add(firstTransform);

        CreateContour(m_RoundedGroundVertexes);
    }



	/// <summary>
	/// Points must be ordered around a simple polygon. Each triangle gets three vertices of its
	/// own, so no vertex is shared and the vertex count is three times the triangle count.
	/// </summary>
	public void CreateMesh(List<Transform> GroundPoints){

        Poly2Tri.PolygonPoint[] polyPoints = new Poly2Tri.PolygonPoint[GroundPoints.Count];

        for(int i=0; i< polyPoints.Length; i++){
            polyPoints[i] = new Poly2Tri.PolygonPoint(GroundPoints[i].localPosition.x, GroundPoints[i].localPosition.y);
            }

        Poly2Tri.Polygon poly = new Poly2Tri.Polygon(polyPoints);

        Poly2Tri.P2T.Triangulate( poly );

        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> uvs = new List<Vector2>();
        List<int> triangles = new List<int>();

        int vertexIndex = 0;

        foreach( Poly2Tri.DelaunayTriangle tri in poly.Triangles )
        {
            // Vertices are taken clockwise from the triangle's first point, which sets the winding
            // of every face.
            Poly2Tri.TriangulationPoint t0 = tri.Points[ 0 ];
            Poly2Tri.TriangulationPoint t1 = tri.PointCWFrom( t0 );
            Poly2Tri.TriangulationPoint t2 = tri.PointCWFrom( t1 );

            vertices.Add( new Vector3( (float)t0.X, (float)t0.Y, 0.0f ) );
            vertices.Add( new Vector3( (float)t1.X, (float)t1.Y, 0.0f ) );
            vertices.Add( new Vector3( (float)t2.X, (float)t2.Y, 0.0f ) );
            
            triangles.Add( vertexIndex++ );
            triangles.Add( vertexIndex++ );
            triangles.Add( vertexIndex++ );
        }

        // Needs at least one triangle, since vertices[0] is read to seed the bounding box.
        Vector2 minVertice = new Vector2(vertices[0].x, vertices[0].y);
        Vector2 maxVertice = new Vector2(vertices[0].x, vertices[0].y);

        for(int o =0; o<vertices.Count; o++){
            Vector3 currentVertice = vertices[o];
            if(currentVertice.x < minVertice.x)
                minVertice.x = currentVertice.x;

            if(currentVertice.y < minVertice.y)
                minVertice.y = currentVertice.y;

            if(currentVertice.x > maxVertice.x)
                maxVertice.x = currentVertice.x;

            if(currentVertice.y > maxVertice.y)
                maxVertice.y = currentVertice.y;
            }

        foreach(Vector3 vertex in vertices){

            // Example: with x from 0 to 2, a vertex at x 0.5 gets u 0.25. A polygon with zero
            // width or height makes the float division give non-finite UVs.
            Vector2 uv = new Vector2((vertex.x - minVertice.x) / (maxVertice.x - minVertice.x), (vertex.y -minVertice.y )/ (maxVertice.y - minVertice.y));
            uvs.Add(uv);
        }



          Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.uv = uvs.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        CheckComponents();
        m_MeshFilter.sharedMesh = mesh;
	}

	/// <summary>
	/// Works only on a 6-vertex mesh, which CreateMesh produces from a 4-point polygon as two
	/// triangles. It rounds each UV to 0 or 1 so every corner maps to a texture corner, e.g. 0.3
	/// becomes 0 and 0.7 becomes 1.
	/// </summary>
	public void CubicUVMapping()
    {
        Mesh originalSmoothMesh = GetComponent<MeshFilter>().sharedMesh;

        if (originalSmoothMesh.vertexCount != 6)
        {
            Debug.Log("Mesh must have 4 vertices! " +originalSmoothMesh.vertexCount);
            return;
        }

        Vector2[] UV = originalSmoothMesh.uv;

        for (int i = 0; i < UV.Length; i++)
        {
            Debug.Log("Convert " + UV[i].x + ":" + UV[i].y + " to " + new Vector2(Mathf.Round(UV[i].x), Mathf.Round(UV[i].y)));
            UV[i] = new Vector2(Mathf.Round(UV[i].x), Mathf.Round(UV[i].y));
        }


        Mesh mesh = new Mesh();
        mesh.vertices = originalSmoothMesh.vertices;
        mesh.uv = UV;
        mesh.triangles = originalSmoothMesh.triangles;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        CheckComponents();
        m_MeshFilter.sharedMesh = mesh;


    }

	/// <summary>
	/// DestroyImmediate is used so the removal also happens in edit mode.
	/// </summary>
	public void Reset(){
		for(int i=0; i< m_GroundVertexes.Count; i++){
			DestroyImmediate(m_GroundVertexes[i].gameObject);
		}
		m_GroundVertexes.Clear();
		if(m_MeshFilter)
			DestroyImmediate(m_MeshFilter);
		if(m_MeshRenderer)
			DestroyImmediate(m_MeshRenderer);
	}

	/// <summary>
	/// Flips the flag, then adds or removes the gray icon on every ground point to match it.
	/// </summary>
	public void ToggleIcons(){
		m_EnabledIcons = !m_EnabledIcons;
		for(int i=0; i< m_GroundVertexes.Count; i++){
			if(m_EnabledIcons)
				IconManager.SetIcon(m_GroundVertexes[i].gameObject, IconManager.LabelIcon.Gray);
			else
				IconManager.RemoveIcon(m_GroundVertexes[i].gameObject);
		}
	}
}
