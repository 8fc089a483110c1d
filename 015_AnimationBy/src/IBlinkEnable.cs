/// <summary>
/// IsEnable is read-only, so state changes only through SetPostEffectEnabled.
/// </summary>
public interface IBlinkEnable
{
    bool IsEnable { get; }
    void SetPostEffectEnabled(bool isEnable);
}
