namespace RaldeRa.Meta
{
    /// <summary>
    /// How DrawIf compares the named property with its values.
    /// </summary>
    public enum DrawIfComparisonType
    {
        Equals
    }
}
