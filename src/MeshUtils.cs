/*
 * Builds a one-by-one quad in the XY plane whose UVs equal its vertex positions.
 */
using UnityEngine;

public static class MeshUtils
{
    public static Mesh CreateQuadMesh()
    {
        Mesh mesh = new Mesh();
        Vector3[] vertices = new Vector3[]
        {
                new Vector3(0, 0, 0),
                new Vector3(1, 0, 0),
                new Vector3(1, 1, 0),
                new Vector3(0, 1, 0)
        };
        Vector2[] uv = new Vector2[]
        {
                new Vector2(0, 0),
                new Vector2(1, 0),
                new Vector2(1, 1),
                new Vector2(0, 1)
        };
        // The winding 0-2-1 and 0-3-2 makes the front face point toward negative Z, so
        // RecalculateNormals gives (0, 0, -1) and a camera looking along +Z sees the quad.
        int[] triangles = new int[]
        {
                0, 2, 1,
                0, 3, 2
        };
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
        return mesh;
    }
}
