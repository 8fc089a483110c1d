// UnityEngine.Matrix4x4: working replacement of a transform's matrix (translation, rotation and scale) applied to a vector.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		private Vector3 m_position;
		private Quaternion m_rotation;
		private Vector3 m_scale;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) =>
			new Matrix4x4 { m_position = position, m_rotation = rotation, m_scale = scale };

		/// <summary>Scales, turns and (by w) moves the vector.</summary>
		public static Vector4 operator *(Matrix4x4 m, Vector4 v)
		{
			Vector3 result = m.m_rotation * Vector3.Scale(m.m_scale, new Vector3(v.x, v.y, v.z)) + m.m_position * v.w;
			return new Vector4(result.x, result.y, result.z, v.w);
		}
	}
}
