using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshCollider))]
[RequireComponent(typeof(MeshFilter))]
public class MeshDrawerCable : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer m_meshRender = null;

    [SerializeField]
    private Mesh m_origMesh = null;

    [SerializeField]
    private MeshData m_startMeshData = null;

    [SerializeField]
    private MeshData m_middleMeshData = null;

    [SerializeField]
    private float m_middleLength;

    [SerializeField]
    private AngleLength m_maxAngleLength;

    [SerializeField]
    private AngleLength m_minAngleLength;

    [SerializeField]
    private MeshData m_endMeshData = null;

    [Header("Should be use \"EndsHeightDividerLogic\"")]
    [SerializeField, OnValueChanged("DrawPlane")]
    private Bounds m_bounds;

    [SerializeField, OnValueChanged("SplitMeshData")]
    private float m_boundsSize;

    [SerializeField, OnValueChanged("SplitMeshData")]
    private Vector2 m_heightSplit;

    [Header("Settings for your assets:")]
    [SerializeField]
    private float m_targetMeshDataScale;

    [SerializeField]
    private float m_forwardAngleForRemove = 45f;

    private Vector3 m_minPoint;

    private Vector3 m_maxPoint;

    private List<Zone> m_zones;

    private Vector3? m_startPoint;

    private Vector3? m_lastPoint;

    private Quaternion? m_lastRotation;

    private int m_trianglesOffset;

    private int m_verticesOffset;

    private MeshData m_currentMeshData;

    private MeshData m_wholeMeshData;

    public MeshRenderer MeshRender => m_meshRender;

    /// <summary>
    /// Empties the shown mesh and collider and resets all drawing state, so the next draw starts a
    /// new cable.
    /// </summary>
    [ContextMenu("ClearCurrent")]
    public void ClearCurrent()
    {
        Mesh meshResult = new Mesh();
        meshResult.vertices = new Vector3[0];
        meshResult.uv = new Vector2[0];
        meshResult.triangles = new int[0];
        meshResult.RecalculateBounds();
        meshResult.RecalculateNormals();
        GetComponent<MeshFilter>().mesh = meshResult;
        // Clearing the collider's mesh first makes it drop the old mesh before it takes the new
        // one.
        GetComponent<MeshCollider>().sharedMesh = null;
        GetComponent<MeshCollider>().sharedMesh = meshResult;

        m_startPoint = null;
        m_lastPoint = null;
        m_lastRotation = null;
        m_trianglesOffset = 0;
        m_verticesOffset = 0;
        m_currentMeshData = null;
        m_wholeMeshData = null;
    }

    public bool ContinueDraw(Vector3 point, int drawCounter = 1) => false;

    private void DrawMeshData(MeshData meshData)
    {
        Mesh meshResult = new Mesh();
        meshResult.vertices = meshData.Vertices;
        meshResult.uv = meshData.Uvs;
        meshResult.triangles = meshData.Triangles;
        meshResult.RecalculateBounds();
        meshResult.RecalculateNormals();
        GetComponent<MeshFilter>().mesh = meshResult;
        // The collider gets the same mesh as the renderer, so it always matches what is shown.
        GetComponent<MeshCollider>().sharedMesh = null;
        GetComponent<MeshCollider>().sharedMesh = meshResult;
    }

    /// <summary>
    /// Builds a mesh without UVs, because the collider needs only vertices and triangles.
    /// </summary>
    private void DrawCollider(MeshData meshData)
    {
        Mesh meshResult = new Mesh();
        meshResult.vertices = meshData.Vertices;
        meshResult.triangles = meshData.Triangles;
        meshResult.RecalculateBounds();
        meshResult.RecalculateNormals();
        GetComponent<MeshCollider>().sharedMesh = meshResult;
    }

    [ContextMenu("GetMeshDataWithScale")]
    public void GetMeshDataWithScale()
    {
    }

    /// <summary>
    /// Removes every triangle that uses the first vertex of the given triangle, not just that one
    /// triangle, so neighbouring faces that share the vertex go too.
    /// </summary>
    private void RemoveTriangle(MeshData meshData, int startTriangleIndex)
    {
        var vertIndex = meshData.Triangles[startTriangleIndex + 0];
        bool IsVertex(int t) => t == vertIndex;
        // The search repeats on the shrunk array until no index equal to the vertex is left.
        while (true)
        {
            var index = System.Array.FindIndex(meshData.Triangles, IsVertex);
            if (index == -1)
                break;
            // FindIndex returns a slot inside the flat index list; rounding down to a multiple of
            // three gives the triangle's first slot, e.g. slot 7 becomes 6.
            index -= index % 3;
            // Each removal shifts the rest left, so removing at the same slot three times drops
            // all three indices of the triangle.
            meshData.Triangles = RemoveAt(meshData.Triangles, index);
            meshData.Triangles = RemoveAt(meshData.Triangles, index);
            meshData.Triangles = RemoveAt(meshData.Triangles, index);
        }
    }

    /// <summary>
    /// Returns a new array one shorter and leaves the source untouched, e.g. [a,b,c,d] with index 1
    /// gives [a,c,d].
    /// </summary>
    public static T[] RemoveAt<T>(T[] source, int index)
    {
        T[] dest = new T[source.Length - 1];
        if (index > 0)
            System.Array.Copy(source, 0, dest, 0, index);

        if (index < source.Length - 1)
            System.Array.Copy(source, index + 1, dest, index, source.Length - index - 1);

        return dest;
    }

    [ContextMenu("SplitMeshData")]
    private void SplitMeshData()
    {
        Vector3 start = Vector3.zero;
        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> list2 = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> list3 = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<Zone> list4 = new System.Collections.Generic.List<Zone>();
        var sourceMeshData = m_wholeMeshData;
        if (sourceMeshData == null)
            return;

        // Only the first vertex of each triangle decides its zone, so a triangle that crosses a
        // split height goes wholly to one piece.
        for (var triangleIndex = 0; triangleIndex < sourceMeshData.Triangles.Length; triangleIndex += 3)
        {
            var vertexIndex = sourceMeshData.Triangles[triangleIndex];
            var sourceVert = sourceMeshData.Vertices[vertexIndex];
            var height = sourceVert.y - m_minPoint.y;
            // Below the x split goes to start, below the y split to middle, the rest to end; when
            // x is not below y the middle piece gets no triangles.
            if (height < m_minPoint.y + m_heightSplit.x)
            {
                list2.Add(triangleIndex);
                continue;
            }

            if (height < m_minPoint.y + m_heightSplit.y)
            {
                list.Add(triangleIndex);
                continue;
            }

            list3.Add(triangleIndex);
        }

        m_zones = list4;
        
        if (m_startMeshData == null)
            m_startMeshData = new MeshData();
        
        m_startMeshData.CopyFrom(sourceMeshData, list2);
        
        if (list2.Count > 0)
        {
            // The start pivot takes x and z from a vertex of the piece and y from the model
            // bottom, so the piece's base sits at height zero after SetPivot.
            var startVert = m_startMeshData.Vertices[sourceMeshData.Triangles[list2[0]]];
            start.x = startVert.x;
            start.y = m_minPoint.y;
            start.z = startVert.z;
            m_startMeshData.SetPivot(start);
        }

        if (m_middleMeshData == null)
            m_middleMeshData = new MeshData();
        
        m_middleMeshData.CopyFrom(sourceMeshData, list);
        
        if (list.Count > 0)
        {
            var middleVert = m_middleMeshData.Vertices[sourceMeshData.Triangles[list[0]]];
            m_middleMeshData.SetPivot(middleVert);
        }

        if (m_endMeshData == null)
            m_endMeshData = new MeshData();

        m_endMeshData.CopyFrom(sourceMeshData, list3);

        // The end piece uses the same pivot rule as the start piece.
        if (list3.Count > 0)
        {
            var endVert = m_endMeshData.Vertices[sourceMeshData.Triangles[list3[0]]];
            start.x = endVert.x;
            start.y = m_minPoint.y;
            start.z = endVert.z;
            m_endMeshData.SetPivot(start);
        }

        // The middle length is the z gap between the first middle vertex and another vertex with
        // the same x and y, e.g. z 0.2 and 1.2 give 1.0; it stays 0 when no such vertex exists.
        m_middleLength = 0f;
        Vector3 middleLength = m_middleMeshData.Vertices[m_middleMeshData.Triangles[list[0]]];
        for (var index = 0; index < m_middleMeshData.Triangles.Length; index++)
        {
            int vertexIndex = m_middleMeshData.Triangles[index];
            Vector3 testLengthVert = m_middleMeshData.Vertices[vertexIndex];
            if (testLengthVert.y != middleLength.y)
                continue;
            if (testLengthVert.x != middleLength.x)
                continue;
            // A vertex with the same z is the reference vertex itself or a duplicate and gives no
            // length.
            if (testLengthVert.z == middleLength.z)
                continue;
            m_middleLength = testLengthVert.z - middleLength.z;
            break;
        }
    }

    /// <summary>
    /// Rebuilds the whole mesh from the three pieces in start, middle, end order and stores it as
    /// the source mesh.
    /// </summary>
    [ContextMenu("MakeOrigMesh")]
    public void MakeOrigMesh()
    {
        Mesh value = new Mesh();
        m_wholeMeshData.Clear();
        if (m_startMeshData != null)
            m_wholeMeshData.Replace(m_startMeshData, Vector3.zero, Quaternion.identity, 0, 0, -1);

        if (m_middleMeshData != null)
            m_wholeMeshData.Replace(m_middleMeshData, Vector3.zero, Quaternion.identity, 0, 0, -1);

        if (m_endMeshData != null)
            m_wholeMeshData.Replace(m_endMeshData, Vector3.zero, Quaternion.identity, 0, 0, -1);

        // The offsets are only set while zero, so they keep the start piece's size from the first
        // build until ClearCurrent resets them.
        if (m_verticesOffset == 0)
            m_verticesOffset = m_startMeshData.Vertices.Length;

        if (m_trianglesOffset == 0)
            m_trianglesOffset = m_startMeshData.Triangles.Length;
        
        value.vertices = m_wholeMeshData.Vertices;
        value.uv = m_wholeMeshData.Uvs;
        value.triangles = m_wholeMeshData.Triangles;
        value.RecalculateBounds();
        value.RecalculateNormals();
        m_origMesh = value;
    }

    [ContextMenu("MakeStartMesh")]
    public void MakeStartMesh()
    {
    }

    [ContextMenu("MakeMiddleMesh")]
    public void MakeMiddleMesh()
    {
    }

    [ContextMenu("MakeEndMesh")]
    public void MakeEndMesh()
    {
    }

    private void MakeMesh(MeshData meshData)
    {
        Mesh mesh = new Mesh();
        mesh.vertices = meshData.Vertices;
        mesh.triangles = meshData.Triangles;
        mesh.uv = meshData.Uvs;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        // The name is picked by reference equality with the stored pieces; any other data gets an
        // empty name.
        mesh.name = meshData == m_endMeshData
                        ? "EndCableMesh"
                        : meshData == m_middleMeshData
                            ? "MiddleCableMesh"
                            : meshData == m_startMeshData
                                ? "StartCableMesh"
                                : meshData == m_wholeMeshData
                                    ? "WholeCableMesh"
                                    : string.Empty;
    }

    /// <summary>
    /// Min and max start at zero, so the bounds always contain the origin; vertices spanning y 1 to
    /// 3 give a min y of 0.
    /// </summary>
    private void UpdateMinMaxPoints()
    {
        m_minPoint = Vector3.zero;
        m_maxPoint = Vector3.zero;
        for (var vertexIndex = 0; vertexIndex < m_origMesh.vertices.Length; vertexIndex++)
        {
            var sourceVertice = m_origMesh.vertices[vertexIndex];

            if (m_minPoint.x > sourceVertice.x)
                m_minPoint.x = sourceVertice.x;

            if (m_maxPoint.x < sourceVertice.x)
                m_maxPoint.x = sourceVertice.x;

            if (m_minPoint.y > sourceVertice.y)
                m_minPoint.y = sourceVertice.y;

            if (m_maxPoint.y < sourceVertice.y)
                m_maxPoint.y = sourceVertice.y;

            if (m_minPoint.z > sourceVertice.z)
                m_minPoint.z = sourceVertice.z;

            if (m_maxPoint.z < sourceVertice.z)
                m_maxPoint.z = sourceVertice.z;

            // The bounds are rewritten on every vertex, and only the value after the last vertex
            // counts.
            m_bounds.center = (m_minPoint + m_maxPoint) / 2f;
            m_bounds.size = m_maxPoint - m_minPoint;
        }
    }

    private bool IsEnd(Zone zone) => false;

    private bool IsStart(Zone zone) => false;

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Keeps the max angle length tied to the bounds depth whenever inspector values change.
    /// </summary>
    [ContextMenu("OnValidate")]
    private void OnValidate()
    {
        m_maxAngleLength.MaxLength = m_bounds.size.z;
    }

    private void DrawPlane(Vector3 heightPoint)
    {
    }

    /// <summary>
    /// Holds a mesh as plain arrays so pieces can be split, moved and joined before a Unity Mesh is
    /// built from them.
    /// </summary>
    [System.Serializable]
    private class MeshData
    {
        public Vector3[] Vertices;

        public Vector2[] Uvs;

        public int[] Triangles;

        private bool m_boundCalculated;

        private Bounds m_bounds;

        /// <summary>
        /// Moves every vertex so the given pivot becomes the local origin.
        /// </summary>
        public void SetPivot(Vector3 pivot)
        {
            for (int i = 0; i < Vertices.Length; i++)
            {
                Vertices[i] -= pivot;
            }
        }

        public Bounds GetBounds()
        {
            return default(Bounds);
        }

        public float GetHeight() => 0f;

        public void CopyFrom(MeshData sourceMeshData, System.Collections.Generic.List<int> triangleIndexes)
        {
        }

        public void Add(MeshData targMeshData, Vector3 atPoint, Quaternion? rotation = null)
        {
        }

        public void AddTo(MeshData targMeshData, Vector3 atPoint, Quaternion rotation, float lengMultiplier = -1f, Quaternion? targRotation = null)
        {

        }

        public void Replace(MeshData targMeshData, Vector3 atPoint, Quaternion rotation, float lengMultiplier = -1f, Quaternion? targRotation = null, params MeshData[] offsetMeshData)
        {
        }

        public void Replace(MeshData targMeshData, Vector3 atPoint, Quaternion rotation, int trianglesOffset = 0, int vertsOffset = 0, float lengMultiplier = -1f, Quaternion? targRotation = null)
        {
        }

        /// <summary>
        /// Always empties the arrays; the filter's mesh is cleared too only when a filter is given.
        /// </summary>
        public void Clear(MeshFilter mf = null)
        {
            Triangles = new int[0];
            Vertices = new Vector3[0];
            Uvs = new Vector2[0];
            if (mf != null)
            {
                var mesh = mf.mesh;
                mesh.Clear();
                mesh.RecalculateBounds();
                mesh.RecalculateNormals();
            }
        }

        public void MakeMesh(MeshFilter mf)
        {
            if (mf != null)
            {
                var mesh = new Mesh();
                MakeMesh(ref mesh);
                // The old mesh is cleared before the swap so the filter does not keep its data.
                mf.mesh.Clear();
                mf.mesh = mesh;
            }
        }

        /// <summary>
        /// Clears first so that a smaller index list is never checked against stale vertices.
        /// </summary>
        public void MakeMesh(ref Mesh mesh)
        {
            mesh.Clear();
            mesh.vertices = Vertices;
            mesh.uv = Uvs;
            mesh.triangles = Triangles;
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
        }
    }

    [System.Serializable]
    private struct AngleLength
    {
        [SerializeField, Range(-360, 360)]
        public int Angle;

        [SerializeField]
        public float MaxLength;
    }

    private enum Zone
    {
        Start,

        Middle,

        End
    }
}
