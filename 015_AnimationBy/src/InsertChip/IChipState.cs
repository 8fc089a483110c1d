namespace InsertChip
{
    /// <summary>
    /// Exposes, read-only, the chip an object currently holds.
    /// </summary>
    public interface IChipState
    {
        Chip Chip { get; }
    }
}
