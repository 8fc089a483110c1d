namespace Commands
{
    /// <summary>
    /// How a macro command runs its children: one after another, or all at once.
    /// </summary>
    public enum MacroCommandType
    {
        Sequence,
        Parallel
    }
}
