namespace InsertChip
{
    /// <summary>
    /// Exposes, read-only, the chip an object currently holds.
    /// </summary>
    public interface IChipState
    {
        Chip Chip { get; }

        /// <summary>Releases what the state holds when the chip leaves it.</summary>
        void Deactivate();
    }
}
