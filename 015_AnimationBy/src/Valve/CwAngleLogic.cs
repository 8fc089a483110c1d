using UnityEngine;

namespace Valve
{
    public partial class CwAngleLogic : IAngleLogic
    {
        /// <summary>
        /// The largest change between two finger positions taken as a turn; more is a jump across
        /// the centre.
        /// </summary>
        private const float MaxDeltaAngle = 90f;

        private Transform transform;

        public CwAngleLogic(Transform transform)
        {
            this.transform = transform;
        }

        public bool IsCreationLogicAngle(float deltaAngle) => Mathf.Abs(deltaAngle) < MaxDeltaAngle;

        public float GetCurrentAngle(Vector2 hitPoint)
        {
            // Direction from the texture centre (0.5, 0.5), laid in the XZ plane.
            var direction = new Vector3(hitPoint.x - 0.5f, 0, hitPoint.y - 0.5f).normalized;
            var sign = direction.x < 0 ? 1 : -1;
            // Unsigned angle to +Z, signed by side: a point left of centre gives positive, right
            // negative.
            var angle = sign * Vector3.Angle(direction, new Vector3(0, 0, 1));
            return angle;
        }

        public void ApplyAngle(float deltaAngle)
        {
            // Clockwise turns use a negated yaw about local Y.
            transform.localRotation *= Quaternion.Euler(0, -deltaAngle, 0);
        }
    }
}
