using UnityEngine;

public interface IAngleLogic
{
    float GetCurrentAngle(Vector2 hitPoint);
    /// <summary>
    /// Takes a change in angle, not an absolute angle like GetCurrentAngle returns.
    /// </summary>
    void ApplyAngle(float deltaAngle);
    /// <summary>
    /// Whether a change in angle is one this logic goes on with; a rejected one means a new grab.
    /// </summary>
    bool IsCreationLogicAngle(float deltaAngle);
}
