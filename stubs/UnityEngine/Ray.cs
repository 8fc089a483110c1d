// UnityEngine.Ray: working replacement (an origin and a normalized direction).
namespace UnityEngine
{
	/// <summary>
	/// Holds an origin and a direction, which the constructor and setter normalize.
	/// </summary>
	public struct Ray
	{
		private Vector3 m_direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			m_direction = direction.normalized;
		}

		public Vector3 origin { get; set; }

		public Vector3 direction
		{
			get => m_direction;
			set => m_direction = value.normalized;
		}

		public Vector3 GetPoint(float distance) => origin + m_direction * distance;
	}
}
