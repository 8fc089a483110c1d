using System.Collections.Generic;
using UnityEngine;

namespace Module
{
    /// <summary>
    /// Draws a wire's mesh step by step along rays: a strip of the given width through the points
    /// reached, unless something on the mask stands in the way.
    /// </summary>
    [RequireComponent(typeof(MeshFilter))]
    public class ColorMeshDrawing : MonoBehaviour
    {
        private readonly List<Vector3> m_points = new List<Vector3>();

        public IReadOnlyList<Vector3> Points => m_points;

        /// <summary>
        /// Draws from the ray's origin to its point at the distance; false (nothing drawn) when a collider
        /// on the mask lies within the distance times the reach share.
        /// </summary>
        public bool DrawMesh(Ray ray, float reach, float distance, float width, LayerMask mask)
        {
            if (Physics.Raycast(ray, out RaycastHit _, distance * reach, mask))
                return false;
            if (m_points.Count == 0)
                m_points.Add(ray.origin);
            m_points.Add(ray.GetPoint(distance));
            BuildMesh(width);
            return true;
        }

        public void ResetMesh()
        {
            m_points.Clear();
            GetComponent<MeshFilter>().mesh.Clear();
        }

        /// <summary>Two vertices a segment's width apart at each point, two triangles per segment, in local space.</summary>
        private void BuildMesh(float width)
        {
            var vertices = new Vector3[m_points.Count * 2];
            var triangles = new List<int>();
            for (int i = 0; i < m_points.Count; i++)
            {
                Vector3 along = m_points[Mathf.Min(i + 1, m_points.Count - 1)] - m_points[Mathf.Max(i - 1, 0)];
                Vector3 side = Vector3.Cross(along, Vector3.forward).normalized * (width * 0.5f);
                vertices[i * 2] = transform.InverseTransformPoint(m_points[i] - side);
                vertices[i * 2 + 1] = transform.InverseTransformPoint(m_points[i] + side);
                if (i > 0)
                    triangles.AddRange(new[] { i * 2 - 2, i * 2 - 1, i * 2, i * 2 - 1, i * 2 + 1, i * 2 });
            }
            Mesh mesh = GetComponent<MeshFilter>().mesh;
            mesh.Clear();
            mesh.vertices = vertices;
            mesh.triangles = triangles.ToArray();
            mesh.RecalculateBounds();
        }
    }
}
