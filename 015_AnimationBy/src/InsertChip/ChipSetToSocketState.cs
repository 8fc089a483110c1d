using DG.Tweening;
using UnityEngine;

namespace InsertChip
{
    /// <summary>
    /// The chip moves into its socket at the set settings' speed; once there it is inserted.
    /// </summary>
    public class ChipSetToSocketState : IChipState
    {
        private readonly Tween m_tween;

        public Chip Chip { get; }

        public ChipSetToSocketState(Chip chip)
        {
            Chip = chip;
            Vector3 target = chip.Socket.transform.position;
            float duration = chip.SetSettings.speed > 0 ? Vector3.Distance(chip.transform.position, target) / chip.SetSettings.speed : 0f;
            m_tween = chip.transform.DOMove(target, duration).SetEase(chip.SetSettings.ease).OnComplete(chip.Insert);
        }

        public void Deactivate() => m_tween.Kill();
    }
}
