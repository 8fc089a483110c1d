using UnityEngine;

namespace RotarySwitchMech
{
    public static class AxisExtensions
    {
        /// <summary>
        /// Whether every transform is turned about the axis to within window degrees of the target;
        /// those that are get their angle overwritten with the target exactly.
        /// </summary>
        public static bool CompareAxisWithOverwrite(this Transform[] transforms, Axis axis, float target, float window)
        {
            bool all = true;
            foreach (Transform transform in transforms)
            {
                if (Mathf.Abs(Mathf.DeltaAngle(transform.GetAngle(axis), target)) < window)
                    transform.localRotation = Quaternion.AngleAxis(target, Direction(axis)) * Quaternion.AngleAxis(-transform.GetAngle(axis), Direction(axis)) * transform.localRotation;
                else
                    all = false;
            }
            return all;
        }

        /// <summary>
        /// The transform's local turn about the axis, from the side vector it carries round.
        /// </summary>
        public static float GetAngle(this Transform transform, Axis axis)
        {
            Vector3 v = transform.localRotation * (axis == Axis.X ? Vector3.forward : axis == Axis.Y ? Vector3.right : Vector3.up);
            float angle = axis == Axis.X ? Mathf.Atan2(-v.y, v.z) : axis == Axis.Y ? Mathf.Atan2(-v.z, v.x) : Mathf.Atan2(-v.x, v.y);
            return angle * Mathf.Rad2Deg;
        }

        private static Vector3 Direction(Axis axis) => axis == Axis.X ? Vector3.right : axis == Axis.Y ? Vector3.up : Vector3.forward;
    }
}
