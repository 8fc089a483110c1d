/*
 * Serializable point data: a position, a point type, and a yaw angle in degrees exposed as a
 * rotation about the Y axis.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterPointItem
{
    public Vector3 position;
    [SerializeField] protected float m_AnglyY;
    public ECharacterPointItemType eCharacterPointItemType;
    
    public float AnglyY
    {
        get => m_AnglyY;
        set => m_AnglyY = value;
    }

    public Quaternion Rotation
    {
        // Pitch and roll stay zero; for example, AnglyY 90 faces +X.
        get => Quaternion.Euler(0, m_AnglyY, 0);
    }
    
    public enum ECharacterPointItemType
    {
        undefined,
        waypoint,
        cashbox
    }
}
