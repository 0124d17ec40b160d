/*
 * Editor-only aid that draws the outline of this object's PolygonCollider2D as scene gizmos,
 * joining consecutive points and then the last point back to the first.
 */
using UnityEngine;

public class DrawPolyCollider : MonoBehaviour {
    /// <summary>
    /// Gizmo color, red by default; it can be changed per object in the inspector.
    /// </summary>
    public Color		        m_Color = Color.red;

    void OnDrawGizmos()
    {
        // Without a polygon collider nothing is drawn, so the script can sit on any object.
        if (GetComponent<PolygonCollider2D>() == null)
            return;

		// get the collider
        PolygonCollider2D poly = GetComponent<PolygonCollider2D>();
        // get the collider's points
        Vector2[] v2Points = poly.points;

		// set our gizmo's color to the specified color
        Gizmos.color = m_Color;
		// store the collider's offset

		Vector3 v3Offset = poly.offset;

		// draw a line between each pair of points
		for (int i = 0; i < v2Points.Length - 1; i++)
        {
			// this is more complex now, because we need to transform the collider's points by its size, position and rotation
			// that is the scale, offset and parent GameObject's transform
			Gizmos.DrawLine(transform.TransformPoint((Vector3)v2Points[i] + v3Offset), transform.TransformPoint((Vector3)v2Points[i+1] + v3Offset));
        }

		// close the loop
		Gizmos.DrawLine(transform.TransformPoint((Vector3)v2Points[v2Points.Length - 1] + v3Offset), transform.TransformPoint((Vector3)v2Points[0] + v3Offset));
    }
}
