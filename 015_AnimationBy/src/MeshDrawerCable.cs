/*
 * Builds a cable mesh along successive points by copying three pieces of a source mesh: a start
 * piece, middle pieces stretched to fit each step, and an end piece that follows the newest point.
 * Context-menu commands prepare the pieces: GetMeshDataWithScale copies and scales the source
 * mesh, then SplitMeshData sorts its triangles by height into the start, middle and end MeshData
 * fields, and MakeOrigMesh joins those back into one mesh. At run time ContinueDraw is called once
 * per point. Between calls it keeps the start point, last point, last rotation and write offsets
 * in fields, so each call overwrites the previous end piece. ClearCurrent resets those fields and
 * the shown mesh. Every geometry edit goes through MeshData.Replace, which writes a piece at given
 * offsets and drops whatever followed them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// The required components are fetched with GetComponent on every draw, so the filter and collider
/// must stay on this object.
/// </summary>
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

    /// <summary>
    /// Length of one middle piece, set by SplitMeshData from the mesh's z extent. When it is not
    /// positive, ContinueDraw uses the middle piece's height instead.
    /// </summary>
    [SerializeField]
    private float m_middleLength;

    /// <summary>
    /// Its MaxLength is the longest step one middle piece may cover. OnValidate overwrites it with
    /// the z size of m_bounds.
    /// </summary>
    [SerializeField]
    private AngleLength m_maxAngleLength;

    /// <summary>
    /// Its MaxLength is the shortest step ContinueDraw accepts; shorter moves are ignored.
    /// </summary>
    [SerializeField]
    private AngleLength m_minAngleLength;

    [SerializeField]
    private MeshData m_endMeshData = null;

    [Header("Should be use \"EndsHeightDividerLogic\"")]
    [SerializeField, OnValueChanged("DrawPlane")]
    private Bounds m_bounds;

    /// <summary>
    /// Editing this in the inspector re-runs SplitMeshData.
    /// </summary>
    [SerializeField, OnValueChanged("SplitMeshData")]
    private float m_boundsSize;

    /// <summary>
    /// Heights measured above the mesh's lowest y. Triangles below x go to the start piece, those
    /// below y go to the middle piece, and the rest go to the end piece.
    /// </summary>
    [SerializeField, OnValueChanged("SplitMeshData")]
    private Vector2 m_heightSplit;

    /// <summary>
    /// Scale applied to the source mesh by GetMeshDataWithScale; values of zero or less count as 1.
    /// </summary>
    [Header("Settings for your assets:")]
    [SerializeField]
    private float m_targetMeshDataScale;

    /// <summary>
    /// Largest angle, in degrees, between the previous step's direction and a new one. A new step
    /// that turns further than this is refused.
    /// </summary>
    [SerializeField]
    private float m_forwardAngleForRemove = 45f;

    /// <summary>
    /// Lowest and highest corner of the source mesh, always including the origin, and scaled like
    /// the copied vertices.
    /// </summary>
    private Vector3 m_minPoint;

    private Vector3 m_maxPoint;

    /// <summary>
    /// One zone per source triangle, in triangle order, as SplitMeshData sorted them.
    /// </summary>
    private List<Zone> m_zones;

    /// <summary>
    /// Null until the first point of a drawing arrives; ClearCurrent sets it back to null.
    /// </summary>
    private Vector3? m_startPoint;

    private Vector3? m_lastPoint;

    private Quaternion? m_lastRotation;

    /// <summary>
    /// Where the next middle piece is written in m_currentMeshData: the sizes of the start piece
    /// plus every middle piece so far. The end piece always sits right after these offsets.
    /// </summary>
    private int m_trianglesOffset;

    private int m_verticesOffset;

    /// <summary>
    /// The cable built so far, in this object's local space. It is created on the first accepted
    /// step.
    /// </summary>
    private MeshData m_currentMeshData;

    /// <summary>
    /// The full source mesh after scaling, which SplitMeshData cuts into the three pieces.
    /// </summary>
    private MeshData m_wholeMeshData;

    public MeshRenderer MeshRender => m_meshRender;

    /// <summary>
    /// Resets the shown mesh and all drawing state, so the next ContinueDraw call begins a new
    /// cable with a new start point.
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
        // The collider's mesh is set to null before the new mesh is assigned, so the collider is
        // handed its mesh afresh.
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

    /// <summary>
    /// Draws the cable on to the given world point: the first point only marks the start; each next
    /// point far enough from the last lays drawCounter middle pieces (more when the step is longer
    /// than the max length), stretched to cover the step, and moves the end piece to the point. The
    /// pieces run along their local up axis. A step that turns back more than the remove angle is
    /// refused. True when the cable was drawn.
    /// </summary>
    public bool ContinueDraw(Vector3 point, int drawCounter = 1)
    {
        // All three pieces are needed, because every accepted step writes middle pieces and an end
        // piece after the start piece.
        if (m_startMeshData == null || m_middleMeshData == null || m_endMeshData == null)
            return false;

        // Points are kept in local space so the mesh vertices, which are local, line up with them.
        point = transform.InverseTransformPoint(point);
        // The first point of a drawing only records where the start piece will go; nothing is
        // drawn yet.
        if (m_startPoint == null)
        {
            m_startPoint = point;
            m_lastPoint = point;
            return false;
        }

        var direction = point - m_lastPoint.Value;
        var length = direction.magnitude;
        // A zero length catches a repeated point. Because m_lastPoint is left unchanged, small
        // moves add up over several calls until they reach the minimum length.
        if (length <= 0f || length < m_minAngleLength.MaxLength)
            return false;

        // With the default of 45, a step that turns 60 degrees away from the previous step's up
        // axis is refused. The very first step has no previous rotation, so it is never refused
        // here.
        if (m_lastRotation != null && Vector3.Angle(m_lastRotation.Value * Vector3.up, direction) > m_forwardAngleForRemove)
            return false;

        // The rotation turns the pieces' up axis onto the step direction. When the direction is
        // straight up or down the cross product is zero, so Vector3.right is used as the axis; a
        // straight-down step becomes a 180 degree turn about it.
        var axis = Vector3.Cross(Vector3.up, direction);
        var rotation = Quaternion.AngleAxis(Vector3.Angle(Vector3.up, direction), axis.sqrMagnitude > 0f ? axis : Vector3.right);
        // Each piece is set with its bottom (its lowest y, stretched as the piece is) on its point.
        Vector3 Base(MeshData piece, float stretch = 1f) => rotation * (Vector3.up * (piece.GetBounds().min.y * stretch));
        // The start piece is written once, at the start point, turned like the first step.
        if (m_currentMeshData == null)
        {
            m_currentMeshData = new MeshData();
            m_currentMeshData.Clear();
            m_currentMeshData.Add(m_startMeshData, m_startPoint.Value - Base(m_startMeshData), rotation);
            // Offsets start right after the start piece, so the first middle piece replaces
            // nothing but what follows it.
            m_verticesOffset = m_startMeshData.Vertices.Length;
            m_trianglesOffset = m_startMeshData.Triangles.Length;
        }

        // Example: a step of 2.5 with a max length of 1 and drawCounter 1 gives ceil(2.5 / 1) = 3
        // pieces, each covering 0.8333.
        var count = Mathf.Max(1, drawCounter);
        if (m_maxAngleLength.MaxLength > 0f)
            count = Mathf.Max(count, Mathf.CeilToInt(length / m_maxAngleLength.MaxLength));
        // Without a measured middle length, the middle piece's own height is its natural length.
        var pieceLength = m_middleLength > 0f ? m_middleLength : m_middleMeshData.GetHeight();
        var step = length / count;
        // Example: a step of 0.8333 over a piece length of 0.5 stretches each piece by 1.667 along
        // y. A value of -1 tells Replace not to stretch, and Base then uses 1 to match.
        var stretch = pieceLength > 0f ? step / pieceLength : -1f;
        for (var index = 0; index < count; index++)
        {
            // Each middle piece is written where the end piece stood and the end is put back after.
            m_currentMeshData.Replace(m_middleMeshData, m_lastPoint.Value + direction / length * step * index - Base(m_middleMeshData, stretch > 0f ? stretch : 1f), rotation,
                                      m_trianglesOffset, m_verticesOffset, stretch);
            // Each middle piece is laid after the one before. Advancing the offsets here keeps the
            // earlier middle pieces when the next call overwrites the end piece.
            m_verticesOffset += m_middleMeshData.Vertices.Length;
            m_trianglesOffset += m_middleMeshData.Triangles.Length;
        }

        // The end piece is written at offsets that are not advanced, so the next accepted step
        // overwrites it with new middle pieces.
        m_currentMeshData.Replace(m_endMeshData, point - Base(m_endMeshData), rotation, m_trianglesOffset, m_verticesOffset);
        DrawMeshData(m_currentMeshData);
        // The direction of this step becomes the reference for the next step's turn check.
        m_lastPoint = point;
        m_lastRotation = rotation;
        return true;
    }

    /// <summary>
    /// Builds a new Mesh from the data and hands it to both the filter and the collider, so what is
    /// seen and what is hit stay the same.
    /// </summary>
    private void DrawMeshData(MeshData meshData)
    {
        Mesh meshResult = new Mesh();
        meshResult.vertices = meshData.Vertices;
        meshResult.uv = meshData.Uvs;
        meshResult.triangles = meshData.Triangles;
        meshResult.RecalculateBounds();
        meshResult.RecalculateNormals();
        GetComponent<MeshFilter>().mesh = meshResult;
        GetComponent<MeshCollider>().sharedMesh = null;
        GetComponent<MeshCollider>().sharedMesh = meshResult;
    }

    /// <summary>
    /// Builds a collider-only mesh, without uvs, and leaves the filter's mesh unchanged.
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

    /// <summary>
    /// Copies m_origMesh into m_wholeMeshData with every vertex scaled. Uvs and triangles are
    /// cloned so later edits leave the source mesh as it is. It then splits the copy into the three
    /// pieces.
    /// </summary>
    [ContextMenu("GetMeshDataWithScale")]
    public void GetMeshDataWithScale()
    {
        if (m_origMesh == null)
            return;

        var scale = m_targetMeshDataScale > 0f ? m_targetMeshDataScale : 1f;
        m_wholeMeshData = new MeshData
        {
            Vertices = System.Array.ConvertAll(m_origMesh.vertices, vertex => vertex * scale),
            Uvs = (Vector2[])m_origMesh.uv.Clone(),
            Triangles = (int[])m_origMesh.triangles.Clone()
        };
        // UpdateMinMaxPoints reads the unscaled source mesh, so the corners are scaled here to
        // match the copied vertices. m_bounds stays in the source mesh's own units.
        UpdateMinMaxPoints();
        m_minPoint *= scale;
        m_maxPoint *= scale;
        SplitMeshData();
    }

    /// <summary>
    /// Takes the first vertex of the triangle starting at the given slot and removes every triangle
    /// that uses that vertex at any corner. The vertex itself stays in Vertices.
    /// </summary>
    private void RemoveTriangle(MeshData meshData, int startTriangleIndex)
    {
        var vertIndex = meshData.Triangles[startTriangleIndex + 0];
        bool IsVertex(int t) => t == vertIndex;
        while (true)
        {
            var index = System.Array.FindIndex(meshData.Triangles, IsVertex);
            if (index == -1)
                break;
            // The found slot is moved back to the start of its triangle. Example: a match at slot
            // 7 becomes 7 - 1 = 6, so slots 6, 7 and 8 are removed; the loop repeats until no slot
            // refers to the vertex.
            index -= index % 3;
            meshData.Triangles = RemoveAt(meshData.Triangles, index);
            meshData.Triangles = RemoveAt(meshData.Triangles, index);
            meshData.Triangles = RemoveAt(meshData.Triangles, index);
        }
    }

    /// <summary>
    /// Returns a new array, one shorter, with everything before and after the index copied across.
    /// The source must hold at least one item and the index must lie inside it.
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

    /// <summary>
    /// Sorts each source triangle by the height of its first vertex only, so a triangle that
    /// crosses a split height goes wholly to one piece. It then copies each group into its piece
    /// and moves that piece's pivot.
    /// </summary>
    [ContextMenu("SplitMeshData")]
    private void SplitMeshData()
    {
        Vector3 start = Vector3.zero;
        System.Collections.Generic.List<int> middleTriangles = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> startTriangles = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> endTriangles = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<Zone> zones = new System.Collections.Generic.List<Zone>();
        var sourceMeshData = m_wholeMeshData;
        if (sourceMeshData == null)
            return;

        for (var triangleIndex = 0; triangleIndex < sourceMeshData.Triangles.Length; triangleIndex += 3)
        {
            var vertexIndex = sourceMeshData.Triangles[triangleIndex];
            var sourceVert = sourceMeshData.Vertices[vertexIndex];
            // Example: with a lowest y of -1 and splits of (0.5, 2), a vertex at y 0.2 has height
            // 1.2 and goes to the middle piece.
            var height = sourceVert.y - m_minPoint.y;
            if (height < m_heightSplit.x)
            {
                startTriangles.Add(triangleIndex);
                zones.Add(Zone.Start);
                continue;
            }

            if (height < m_heightSplit.y)
            {
                middleTriangles.Add(triangleIndex);
                zones.Add(Zone.Middle);
                continue;
            }

            endTriangles.Add(triangleIndex);
            zones.Add(Zone.End);
        }

        // The zone list is built fresh on each run and replaces the old one whole.
        m_zones = zones;
        
        if (m_startMeshData == null)
            m_startMeshData = new MeshData();
        
        // The pieces are filled in place, so any MeshData assigned in the inspector is
        // overwritten, not kept.
        m_startMeshData.CopyFrom(sourceMeshData, startTriangles);
        
        if (startTriangles.Count > 0)
        {
            // The start piece's pivot is its first vertex's x and z at the lowest y of the whole
            // mesh, so that spot moves to the origin.
            var startVert = sourceMeshData.Vertices[sourceMeshData.Triangles[startTriangles[0]]];
            start.x = startVert.x;
            start.y = m_minPoint.y;
            start.z = startVert.z;
            m_startMeshData.SetPivot(start);
        }

        if (m_middleMeshData == null)
            m_middleMeshData = new MeshData();
        
        m_middleMeshData.CopyFrom(sourceMeshData, middleTriangles);
        
        if (middleTriangles.Count > 0)
        {
            var middleVert = sourceMeshData.Vertices[sourceMeshData.Triangles[middleTriangles[0]]];
            // The middle piece's pivot is its first vertex itself. That vertex becomes the origin,
            // which the length search below relies on.
            m_middleMeshData.SetPivot(middleVert);
        }

        if (m_endMeshData == null)
            m_endMeshData = new MeshData();

        m_endMeshData.CopyFrom(sourceMeshData, endTriangles);

        if (endTriangles.Count > 0)
        {
            var endVert = sourceMeshData.Vertices[sourceMeshData.Triangles[endTriangles[0]]];
            // The end piece is pivoted like the start piece, reusing the same vector.
            start.x = endVert.x;
            start.y = m_minPoint.y;
            start.z = endVert.z;
            m_endMeshData.SetPivot(start);
        }

        // If no middle triangle exists, the length stays 0 and ContinueDraw falls back to the
        // piece's height.
        m_middleLength = 0f;
        if (middleTriangles.Count == 0)
            return;
        // Searches the middle piece for another vertex at the same x and y as the pivot vertex,
        // which now sits at the origin, but at a different z. Its z is taken as the piece length;
        // a vertex at z -0.5 gives -0.5.
        Vector3 middleLength = m_middleMeshData.Vertices[m_middleMeshData.Triangles[0]];
        for (var index = 0; index < m_middleMeshData.Triangles.Length; index++)
        {
            int vertexIndex = m_middleMeshData.Triangles[index];
            Vector3 testLengthVert = m_middleMeshData.Vertices[vertexIndex];
            if (testLengthVert.y != middleLength.y)
                continue;
            if (testLengthVert.x != middleLength.x)
                continue;
            if (testLengthVert.z == middleLength.z)
                continue;
            m_middleLength = testLengthVert.z - middleLength.z;
            break;
        }
    }

    /// <summary>
    /// Rebuilds the whole mesh by appending the start, middle and end pieces in that order,
    /// unmoved, unturned and unstretched. The result is stored as m_origMesh, not shown.
    /// </summary>
    [ContextMenu("MakeOrigMesh")]
    public void MakeOrigMesh()
    {
        Mesh mesh = new Mesh();
        if (m_wholeMeshData == null)
            m_wholeMeshData = new MeshData();
        m_wholeMeshData.Clear();
        if (m_startMeshData != null)
            m_wholeMeshData.Replace(m_startMeshData, Vector3.zero, Quaternion.identity, 0, 0, -1);

        if (m_middleMeshData != null)
            m_wholeMeshData.Replace(m_middleMeshData, Vector3.zero, Quaternion.identity, 0, 0, -1);

        if (m_endMeshData != null)
            m_wholeMeshData.Replace(m_endMeshData, Vector3.zero, Quaternion.identity, 0, 0, -1);

        // Offsets left at zero are set to the start piece's size, the same as ContinueDraw does on
        // its first step.
        if (m_verticesOffset == 0)
            m_verticesOffset = m_startMeshData.Vertices.Length;

        if (m_trianglesOffset == 0)
            m_trianglesOffset = m_startMeshData.Triangles.Length;
        
        mesh.vertices = m_wholeMeshData.Vertices;
        mesh.uv = m_wholeMeshData.Uvs;
        mesh.triangles = m_wholeMeshData.Triangles;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        m_origMesh = mesh;
    }

    [ContextMenu("MakeStartMesh")]
    public void MakeStartMesh()
    {
        MakeMesh(m_startMeshData);
    }

    [ContextMenu("MakeMiddleMesh")]
    public void MakeMiddleMesh()
    {
        MakeMesh(m_middleMeshData);
    }

    [ContextMenu("MakeEndMesh")]
    public void MakeEndMesh()
    {
        MakeMesh(m_endMeshData);
    }

    /// <summary>
    /// Builds a Mesh from one piece, or returns null when the piece is null.
    /// </summary>
    private Mesh MakeMesh(MeshData meshData)
    {
        if (meshData == null)
            return null;
        Mesh mesh = new Mesh();
        mesh.vertices = meshData.Vertices;
        mesh.triangles = meshData.Triangles;
        mesh.uv = meshData.Uvs;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        // The name is chosen by which field holds this same object. A piece held by none of them
        // gets an empty name.
        mesh.name = meshData == m_endMeshData
                        ? "EndCableMesh"
                        : meshData == m_middleMeshData
                            ? "MiddleCableMesh"
                            : meshData == m_startMeshData
                                ? "StartCableMesh"
                                : meshData == m_wholeMeshData
                                    ? "WholeCableMesh"
                                    : string.Empty;
        return mesh;
    }

    /// <summary>
    /// Finds the corners of the source mesh per axis. Because the search starts from zero, the
    /// origin is always inside.
    /// </summary>
    private void UpdateMinMaxPoints()
    {
        // Example: if all y values lie between 1 and 3, the lowest y stays 0 and the highest
        // becomes 3.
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

            // The bounds are set on every pass; only the value from the last vertex is kept.
            m_bounds.center = (m_minPoint + m_maxPoint) / 2f;
            m_bounds.size = m_maxPoint - m_minPoint;
        }
    }

    private bool IsEnd(Zone zone) => zone == Zone.End;

    private bool IsStart(Zone zone) => zone == Zone.Start;

    private void OnDrawGizmos()
    {
    }

    /// <summary>
    /// Ties the longest step per middle piece to the z size of m_bounds. Example: a size of 0.4
    /// splits a step of 1 into ceil(1 / 0.4) = 3 pieces.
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
    /// A piece of mesh held as plain arrays, with its bounds cached until the vertices change.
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
        /// Shifts every vertex so the pivot lands on the origin. The cached bounds are dropped
        /// because they no longer match.
        /// </summary>
        public void SetPivot(Vector3 pivot)
        {
            for (int i = 0; i < Vertices.Length; i++)
            {
                Vertices[i] -= pivot;
            }
            m_boundCalculated = false;
        }

        /// <summary>
        /// The box of the vertices, worked out once until the vertices change.
        /// </summary>
        public Bounds GetBounds()
        {
            if (m_boundCalculated)
                return m_bounds;
            // With no vertices the bounds are the default box, so the height is 0.
            m_bounds = Vertices == null || Vertices.Length == 0 ? default(Bounds) : new Bounds(Vertices[0], Vector3.zero);
            for (int i = 1; i < (Vertices?.Length ?? 0); i++)
                m_bounds.Encapsulate(Vertices[i]);
            m_boundCalculated = true;
            return m_bounds;
        }

        /// <summary>
        /// Height is the y extent of the cached bounds, before any stretch.
        /// </summary>
        public float GetHeight() => GetBounds().size.y;

        /// <summary>
        /// Takes the given triangles (slots of their first index in the source) with the vertices
        /// and uvs they use, renumbered from zero in the order met.
        /// </summary>
        public void CopyFrom(MeshData sourceMeshData, System.Collections.Generic.List<int> triangleIndexes)
        {
            var vertices = new System.Collections.Generic.List<Vector3>();
            var uvs = new System.Collections.Generic.List<Vector2>();
            var triangles = new System.Collections.Generic.List<int>();
            var newIndexes = new System.Collections.Generic.Dictionary<int, int>();
            foreach (var triangleIndex in triangleIndexes)
            {
                for (var corner = 0; corner < 3; corner++)
                {
                    var sourceIndex = sourceMeshData.Triangles[triangleIndex + corner];
                    // Each source vertex is copied once, even when it is shared by several chosen
                    // triangles, so the shared corners stay shared.
                    if (!newIndexes.TryGetValue(sourceIndex, out var index))
                    {
                        index = vertices.Count;
                        newIndexes.Add(sourceIndex, index);
                        vertices.Add(sourceMeshData.Vertices[sourceIndex]);
                        // A uv is only taken when the source has one for that vertex.
                        if (sourceMeshData.Uvs != null && sourceIndex < sourceMeshData.Uvs.Length)
                            uvs.Add(sourceMeshData.Uvs[sourceIndex]);
                    }
                    triangles.Add(index);
                }
            }
            Vertices = vertices.ToArray();
            Uvs = uvs.ToArray();
            Triangles = triangles.ToArray();
            m_boundCalculated = false;
        }

        /// <summary>
        /// Appends the given piece turned by the rotation and moved to the point.
        /// </summary>
        public void Add(MeshData targMeshData, Vector3 atPoint, Quaternion? rotation = null)
        {
            // Zero offsets make Replace append after the current contents.
            Replace(targMeshData, atPoint, rotation ?? Quaternion.identity, 0, 0);
        }

        /// <summary>
        /// Appends this piece to the given data.
        /// </summary>
        public void AddTo(MeshData targMeshData, Vector3 atPoint, Quaternion rotation, float lengMultiplier = -1f, Quaternion? targRotation = null)
        {
            targMeshData.Replace(this, atPoint, rotation, 0, 0, lengMultiplier, targRotation);
        }

        /// <summary>
        /// Writes the piece after the vertices and triangles of the given pieces.
        /// </summary>
        public void Replace(MeshData targMeshData, Vector3 atPoint, Quaternion rotation, float lengMultiplier = -1f, Quaternion? targRotation = null, params MeshData[] offsetMeshData)
        {
            // Example: passing the start piece and one middle piece writes after both, at the sum
            // of their triangle and vertex counts.
            int trianglesOffset = 0;
            int vertsOffset = 0;
            foreach (var offset in offsetMeshData)
            {
                trianglesOffset += offset.Triangles.Length;
                vertsOffset += offset.Vertices.Length;
            }
            Replace(targMeshData, atPoint, rotation, trianglesOffset, vertsOffset, lengMultiplier, targRotation);
        }

        /// <summary>
        /// Writes the piece from the given offsets on and drops what stood after them; zero offsets
        /// append. The piece's height (y) is stretched by the multiplier when it is positive, and its
        /// vertices turn from the rotation towards the target rotation as they go up.
        /// </summary>
        public void Replace(MeshData targMeshData, Vector3 atPoint, Quaternion rotation, int trianglesOffset = 0, int vertsOffset = 0, float lengMultiplier = -1f, Quaternion? targRotation = null)
        {
            // Null arrays are treated as empty, so a fresh MeshData can be written to.
            Vertices ??= new Vector3[0];
            Uvs ??= new Vector2[0];
            Triangles ??= new int[0];
            // Zero or negative offsets mean the current length, which appends. Larger offsets
            // leave zeroed entries in the gap.
            if (vertsOffset <= 0)
                vertsOffset = Vertices.Length;
            if (trianglesOffset <= 0)
                trianglesOffset = Triangles.Length;

            // The height is read before stretching, so the blend below runs over the piece's
            // unstretched y.
            var height = targMeshData.GetHeight();
            var vertices = new Vector3[vertsOffset + targMeshData.Vertices.Length];
            // Only the part before the offsets is kept; everything after is dropped and replaced
            // by the new piece.
            System.Array.Copy(Vertices, vertices, Mathf.Min(vertsOffset, Vertices.Length));
            for (int i = 0; i < targMeshData.Vertices.Length; i++)
            {
                var vertex = targMeshData.Vertices[i];
                if (lengMultiplier > 0f)
                    vertex.y *= lengMultiplier;
                // With a target rotation, each vertex blends from the rotation at y 0 towards the
                // target at y equal to the height; without one, or with a flat piece, all vertices
                // use the same rotation.
                var turn = targRotation == null || height <= 0f
                               ? rotation
                               : Quaternion.Slerp(rotation, targRotation.Value, targMeshData.Vertices[i].y / height);
                vertices[vertsOffset + i] = atPoint + turn * vertex;
            }

            var uvs = new Vector2[vertsOffset + targMeshData.Vertices.Length];
            System.Array.Copy(Uvs, uvs, Mathf.Min(vertsOffset, Uvs.Length));
            if (targMeshData.Uvs != null)
                System.Array.Copy(targMeshData.Uvs, 0, uvs, vertsOffset, Mathf.Min(targMeshData.Uvs.Length, targMeshData.Vertices.Length));

            var triangles = new int[trianglesOffset + targMeshData.Triangles.Length];
            System.Array.Copy(Triangles, triangles, Mathf.Min(trianglesOffset, Triangles.Length));
            for (int i = 0; i < targMeshData.Triangles.Length; i++)
                triangles[trianglesOffset + i] = targMeshData.Triangles[i] + vertsOffset;

            Vertices = vertices;
            Uvs = uvs;
            Triangles = triangles;
            m_boundCalculated = false;
        }

        /// <summary>
        /// Empties the arrays and, when a filter is given, clears the filter's mesh as well.
        /// </summary>
        public void Clear(MeshFilter mf = null)
        {
            Triangles = new int[0];
            Vertices = new Vector3[0];
            Uvs = new Vector2[0];
            m_boundCalculated = false;
            if (mf != null)
            {
                var mesh = mf.mesh;
                mesh.Clear();
                mesh.RecalculateBounds();
                mesh.RecalculateNormals();
            }
        }

        /// <summary>
        /// Builds a new mesh and swaps it in after clearing the filter's old one.
        /// </summary>
        public void MakeMesh(MeshFilter mf)
        {
            if (mf != null)
            {
                var mesh = new Mesh();
                MakeMesh(ref mesh);
                mf.mesh.Clear();
                mf.mesh = mesh;
            }
        }

        /// <summary>
        /// Clearing first removes the old triangles, so none of them refer past the end of the new
        /// vertex array when it is assigned.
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

    /// <summary>
    /// Holds a length limit. ContinueDraw reads only MaxLength from the min and max instances.
    /// </summary>
    [System.Serializable]
    private struct AngleLength
    {
        [SerializeField, Range(-360, 360)]
        public int Angle;

        [SerializeField]
        public float MaxLength;
    }

    /// <summary>
    /// Which piece a source triangle was sorted into by SplitMeshData.
    /// </summary>
    private enum Zone
    {
        Start,

        Middle,

        End
    }
}
