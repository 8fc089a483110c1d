namespace RaldeRa.Meta
{
    /// <summary>
    /// What DrawIf does with a field whose condition fails.
    /// </summary>
    public enum DisablingType
    {
        ReadOnly,
        DontDraw
    }
}
