namespace Commands.custom
{
    /// <summary>
    /// The part of the user that a save was asked for.
    /// </summary>
    public enum SaveFields
    {
        CurrentRoom
    }
}
