// Stand-in for UnityEngine.Mesh (engine rendering): keeps vertices, uvs and the triangle lists of its
// submeshes, and works out the normals from them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private readonly List<int[]> submeshes = new List<int[]> { new int[0] };

        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public Vector3[] normals { get; set; } = new Vector3[0];

        /// <summary>The triangles of all submeshes; setting them leaves one submesh.</summary>
        public int[] triangles
        {
            get { return this.submeshes.SelectMany(_t => _t).ToArray(); }
            // No index is checked against vertexCount here, while Unity refuses triangles that
            // point past the vertices and logs an error.
            set
            {
                this.submeshes.Clear();
                this.submeshes.Add((int[])value.Clone());
            }
        }

        public int vertexCount
        {
            get { return vertices.Length; }
        }

        public int subMeshCount
        {
            get { return this.submeshes.Count; }
            set
            {
                while (this.submeshes.Count < value)
                {
                    this.submeshes.Add(new int[0]);
                }
                if (this.submeshes.Count > value)
                {
                    this.submeshes.RemoveRange(value, this.submeshes.Count - value);
                }
            }
        }

        public int[] GetTriangles(int _submesh)
        {
            return (int[])this.submeshes[_submesh].Clone();
        }

        public int[] GetIndices(int _submesh)
        {
            return this.GetTriangles(_submesh);
        }

        public void SetTriangles(int[] _triangles, int _submesh)
        {
            this.submeshes[_submesh] = (int[])_triangles.Clone();
        }

        public void SetTriangles(List<int> _triangles, int _submesh)
        {
            this.SetTriangles(_triangles.ToArray(), _submesh);
        }

        public void SetVertices(List<Vector3> _vertices)
        {
            vertices = _vertices.ToArray();
        }

        /// <summary>
        /// The channel is ignored here, so every call replaces uv, while Unity fills the UV set of
        /// the given channel.
        /// </summary>
        public void SetUVs(int _channel, List<Vector2> _uvs)
        {
            uv = _uvs.ToArray();
        }

        /// <summary>Each vertex's normal: the sum of its triangles' face normals, normalized.</summary>
        public void RecalculateNormals()
        {
            int[] tris = this.triangles;
            Vector3[] n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(vertices[tris[i + 1]] - vertices[tris[i]], vertices[tris[i + 2]] - vertices[tris[i]]);
                for (int k = 0; k < 3; k++)
                {
                    n[tris[i + k]] += face;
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
