using System;
using UnityEngine;
using UnityEngine.AI;

[Serializable]
public class CharacterLogicData
{
    /// <summary>
    /// Each range holds a minimum in x and a maximum in y.
    /// </summary>
    public Vector2 cashboxIdleDelayRange;
    public Vector2 waypointIdleDelayRange;
    public Animator characterAnimator;
    public NavMeshAgent navMeshAgent;
    public float animMoveSpeed;
    public float moveSpeedCoeff;
    public CharacterPointItem[] characterPointItems;
    [Header("Customs")]
    public int idleCashboxAnimationsCount;
    public int idleWaypointAnimationsCount;
    /// <summary>
    /// Arrival counts once the remaining path distance falls below stopRemainingDistance.
    /// </summary>
    [Header("Need for arrival")]
    public float stopRemainingDistance;
    public float stopDuration;
}
