using UnityEngine;

public interface IAngleLogic
{
    float GetCurrentAngle(Vector2 hitPoint);
    /// <summary>
    /// Takes a change in angle, not an absolute angle like GetCurrentAngle returns.
    /// </summary>
    void ApplyAngle(float deltaAngle);
}
