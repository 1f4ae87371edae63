/*
 * Stand-in for the Unity engine (a host, not rebuilt): a mesh keeps its arrays, and
 * RecalculateNormals gives each vertex the normalized sum of the normals of the triangles it is in,
 * each the cross product of two edges in winding order.
 */
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
        public Vector3[] normals { get; private set; }

        public void RecalculateNormals()
        {
            var sums = new Vector3[vertices.Length];
            for (int t = 0; t < triangles.Length; t += 3)
            {
                Vector3 a = vertices[triangles[t]], b = vertices[triangles[t + 1]], c = vertices[triangles[t + 2]];
                float ux = b.x - a.x, uy = b.y - a.y, uz = b.z - a.z;
                float vx = c.x - a.x, vy = c.y - a.y, vz = c.z - a.z;
                var n = new Vector3(uy * vz - uz * vy, uz * vx - ux * vz, ux * vy - uy * vx);
                for (int k = 0; k < 3; k++)
                {
                    ref var s = ref sums[triangles[t + k]];
                    s = new Vector3(s.x + n.x, s.y + n.y, s.z + n.z);
                }
            }
            for (int i = 0; i < sums.Length; i++)
            {
                var s = sums[i];
                float length = (float)Math.Sqrt(s.x * s.x + s.y * s.y + s.z * s.z);
                sums[i] = length > 0 ? new Vector3(s.x / length, s.y / length, s.z / length) : s;
            }
            normals = sums;
        }
    }
}
