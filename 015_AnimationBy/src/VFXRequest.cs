using UnityEngine;

/// <summary>
/// A request to play an effect: where, which kind, whether it follows and at what scale.
/// </summary>
public class VFXRequest
{
    public Vector3 pos;
    public TypeVFX type;
    public bool follow;
    public float effectScale = 1f;
}
