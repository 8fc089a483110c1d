/*
 * A final chip state that holds its chip and does nothing when deactivated.
 */
using UnityEngine;

namespace InsertChip
{
    public class ChipLockState : IChipState
    { 
        public Chip Chip { get; }

        public ChipLockState(Chip chip) => Chip = chip;

        public void Deactivate() { }
    }
}
