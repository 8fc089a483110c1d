/// <summary>
/// The kinds of visual effect that VFXManager plays.
/// </summary>
public enum TypeVFX
{
    UIClickEffect
}
