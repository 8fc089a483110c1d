namespace RotarySwitchMech
{
    /// <summary>
    /// A local rotation axis of a transform.
    /// </summary>
    public enum Axis
    {
        X,
        Y,
        Z
    }
}
