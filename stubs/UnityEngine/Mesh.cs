// Stand-in for UnityEngine.Mesh (engine rendering): keeps vertices, uvs and triangles and works out
// the normals from them.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public int[] triangles { get; set; } = new int[0];

        public Vector3[] normals { get; set; } = new Vector3[0];

        public int vertexCount
        {
            get { return vertices.Length; }
        }

        public int[] GetIndices(int _submesh)
        {
            return triangles;
        }

        public void SetVertices(List<Vector3> _vertices)
        {
            vertices = _vertices.ToArray();
        }

        public void SetTriangles(List<int> _triangles, int _submesh)
        {
            triangles = _triangles.ToArray();
        }

        public void SetUVs(int _channel, List<Vector2> _uvs)
        {
            uv = _uvs.ToArray();
        }

        /// <summary>Each vertex's normal: the sum of its triangles' face normals, normalized.</summary>
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(vertices[triangles[i + 1]] - vertices[triangles[i]], vertices[triangles[i + 2]] - vertices[triangles[i]]);
                for (int k = 0; k < 3; k++)
                {
                    n[triangles[i + k]] += face;
                }
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            normals = n;
        }
    }
}
