/*
 * A serializable bundle of inspector-set character parameters: idle delay ranges, animator and
 * NavMesh agent references, movement speeds, point items, arrival stopping values, and animation
 * names, lanes and speeds.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

[Serializable]
public class CharacterLogicData
{
    public Vector2 cashboxIdleDelayRange;
    public Vector2 waypointIdleDelayRange;
    public Animator characterAnimator;
    public NavMeshAgent navMeshAgent;
    public float animMoveSpeed;
    public float moveSpeedCoeff;
    public CharacterPointItem[] characterPointItems;
    /// <summary>
    /// Header only adds a labelled group in the inspector above the following fields; it changes no
    /// values.
    /// </summary>
    [Header("Customs")]
    public int idleCashboxAnimationsCount;
    public int idleWaypointAnimationsCount;
    [Header("Need for arrival")]
    public float stopRemainingDistance;
    public float stopDuration;
    [Header("Default logic")]
    public Animator m_Animator;
    public Animation m_AnimationComponent;
    public AnimationClip[] m_AnimationClips;
    public SelectAnimation.AnimationState m_AnimationState;
    public string walk_animation_name;
    public int walk_animation_lane;
    public string idle_animation_name;
    public int idle_animation_lane;
    public int idle_animation_index;
    /// <summary>
    /// Both walk speed fields start at 1 in new instances, while the other numeric fields start at
    /// 0.
    /// </summary>
    public float walk_animation_speed = 1f;
    public float walk_animation_multiplier = 1f;
    public CharacterPointItem[] m_Points;
    public float rotation_duration;
}
