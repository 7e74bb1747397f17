// Stand-in for UnityEngine.Mesh (engine rendering): keeps the triangle lists of its submeshes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private readonly List<int[]> triangles = new List<int[]> { new int[0] };

        public int subMeshCount
        {
            get { return this.triangles.Count; }
            set
            {
                while (this.triangles.Count < value)
                {
                    this.triangles.Add(new int[0]);
                }
                if (this.triangles.Count > value)
                {
                    this.triangles.RemoveRange(value, this.triangles.Count - value);
                }
            }
        }

        public int[] GetTriangles(int _submesh)
        {
            return (int[])this.triangles[_submesh].Clone();
        }

        public void SetTriangles(int[] _triangles, int _submesh)
        {
            this.triangles[_submesh] = (int[])_triangles.Clone();
        }

        public void RecalculateNormals()
        {
        }
    }
}
