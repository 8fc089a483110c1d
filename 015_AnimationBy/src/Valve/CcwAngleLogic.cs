using UnityEngine;

namespace Valve
{
    public partial class CcwAngleLogic : IAngleLogic
    {
        /// <summary>
        /// The largest change between two finger positions taken as a turn; more is a jump across
        /// the centre.
        /// </summary>
        private const float MaxDeltaAngle = 90f;

        private Transform transform;

        public CcwAngleLogic(Transform transform)
        {
            this.transform = transform;
        }

        public bool IsCreationLogicAngle(float deltaAngle) => Mathf.Abs(deltaAngle) < MaxDeltaAngle;

        public float GetCurrentAngle(Vector2 hitPoint)
        {
            // Same centre-based angle as the clockwise logic; only the applied sign differs.
            var direction = new Vector3(hitPoint.x - 0.5f, 0, hitPoint.y - 0.5f).normalized;
            var sign = direction.x < 0 ? 1 : -1;
            // Range is -180..180, with 0 straight up from the centre.
            var angle = sign * Vector3.Angle(direction, new Vector3(0, 0, 1));
            return angle;
        }

        public void ApplyAngle(float deltaAngle)
        {
            // Counter-clockwise turns apply the delta as a positive yaw about local Y.
            transform.localRotation *= Quaternion.Euler(0, deltaAngle, 0);
        }
    }
}
