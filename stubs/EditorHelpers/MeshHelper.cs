// Stand-in for the editor helper MeshHelper: Subdivide cuts every triangle of a mesh into level x level
// smaller ones (each edge into level equal parts), sharing the new vertices along shared edges.
using System.Collections.Generic;
using UnityEngine;

public static class MeshHelper
{
	public static void Subdivide(Mesh mesh, int level)
	{
		if (level < 2)
			return;
		var verts = new List<Vector3>(mesh.vertices);
		Vector2[] oldUv = mesh.uv;
		var uvs = oldUv != null && oldUv.Length == verts.Count ? new List<Vector2>(oldUv) : null;
		int[] oldTris = mesh.triangles;
		var tris = new List<int>();
		var made = new Dictionary<string, int>();

		for (int t = 0; t < oldTris.Length; t += 3)
		{
			int[] c = { oldTris[t], oldTris[t + 1], oldTris[t + 2] };
			// grid[i][j]: the point with weights (level-i-j, i, j) / level on corners c0, c1, c2.
			var grid = new int[level + 1][];
			for (int i = 0; i <= level; i++)
			{
				grid[i] = new int[level + 1 - i];
				for (int j = 0; j <= level - i; j++)
					grid[i][j] = Point(c, new[] { level - i - j, i, j }, level, verts, uvs, made);
			}
			for (int i = 0; i < level; i++)
			{
				for (int j = 0; j < level - i; j++)
				{
					tris.Add(grid[i][j]); tris.Add(grid[i + 1][j]); tris.Add(grid[i][j + 1]);
					if (j < level - i - 1)
					{
						tris.Add(grid[i + 1][j]); tris.Add(grid[i + 1][j + 1]); tris.Add(grid[i][j + 1]);
					}
				}
			}
		}

		mesh.vertices = verts.ToArray();
		if (uvs != null)
			mesh.uv = uvs.ToArray();
		mesh.triangles = tris.ToArray();
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}

	// Index of the point with the given corner weights; a corner is its own vertex, and a point is
	// keyed by its weighted corner indices, so the neighbour triangle finds the same edge point.
	static int Point(int[] c, int[] w, int level, List<Vector3> verts, List<Vector2> uvs, Dictionary<string, int> made)
	{
		for (int k = 0; k < 3; k++)
			if (w[k] == level)
				return c[k];
		var parts = new List<string>();
		for (int k = 0; k < 3; k++)
			if (w[k] > 0)
				parts.Add(c[k] + "*" + w[k]);
		parts.Sort(System.StringComparer.Ordinal);
		string key = string.Join("+", parts);
		int index;
		if (made.TryGetValue(key, out index))
			return index;
		Vector3 p = Vector3.zero;
		Vector2 uv = Vector2.zero;
		for (int k = 0; k < 3; k++)
		{
			float f = (float)w[k] / level;
			p += verts[c[k]] * f;
			if (uvs != null)
				uv += uvs[c[k]] * f;
		}
		index = verts.Count;
		verts.Add(p);
		if (uvs != null)
			uvs.Add(uv);
		made[key] = index;
		return index;
	}
}
