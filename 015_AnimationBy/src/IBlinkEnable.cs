/// <summary>
/// IsEnable is read-only, so state changes only through SetPostEffectEnabled.
/// </summary>
public interface IBlinkEnable
{
    bool IsEnable { get; }
    void SetPostEffectEnabled(bool isEnable);

    /// <summary>The blink under way, if any.</summary>
    UnityEngine.Coroutine m_BlinkCoroutine => null;

    void StopBlink() => SetPostEffectEnabled(false);
}
