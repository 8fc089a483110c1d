using DG.Tweening;
using Lean.Touch;
using UnityEngine;

namespace InsertChip
{
    /// <summary>
    /// The chip is shown and can be dragged by the finger; let go over its socket it is set into it,
    /// elsewhere it goes back to where the drag began. One state may serve several chips (a scene's
    /// show settings): it drags the chip the finger went down on.
    /// </summary>
    public class ChipShowState : MonoBehaviour, IChipState, IFingerEvents
    {
        private ChipShowSettings m_settings;
        private Chip m_dragged;
        private Vector3 m_dragStart;

        public Chip Chip { get; private set; }

        public ChipShowState() { }

        public ChipShowState(Chip chip, ChipShowSettings settings)
        {
            Chip = chip;
            m_settings = settings;
            if (settings.ShowDuration > 0)
            {
                chip.transform.position = settings.OriginPosition;
                chip.transform.DOMove(settings.ShowPosition, settings.ShowDuration).SetEase(settings.ShowEaseType);
            }
        }

        /// <summary>The transform whose depth the chip is dragged at; none keeps the chip's own.</summary>
        protected virtual Transform GetTransformForDirection() => Chip != null ? Chip.Socket.transform : null;

        /// <summary>The chip takes the finger when the finger went down on it.</summary>
        public void Select(Chip chip, LeanFinger finger)
        {
            if (m_dragged != null || !chip.IsHit(chip.MainCamera.ScreenPointToRay(finger.ScreenPosition)))
                return;
            m_dragged = chip;
            m_dragStart = chip.transform.position;
            chip.InteractionBegin();
        }

        public void OnFingerDown(LeanFinger finger)
        {
            if (Chip != null)
                Select(Chip, finger);
        }

        public void OnFingerSet(LeanFinger finger)
        {
            if (m_dragged == null)
                return;
            Camera camera = m_dragged.MainCamera;
            Transform direction = GetTransformForDirection();
            float depth = camera.WorldToScreenPoint(direction != null ? direction.position : m_dragged.transform.position).z;
            m_dragged.transform.position = camera.ScreenToWorldPoint(new Vector3(finger.ScreenPosition.x, finger.ScreenPosition.y, depth));
        }

        public void OnFingerUp(LeanFinger finger)
        {
            if (m_dragged == null)
                return;
            Chip chip = m_dragged;
            m_dragged = null;
            chip.InteractionEnd();
            if (chip.Socket.IsHit(chip))
                chip.SetToSocket(new ChipSetToSocketState(chip));
            else
                chip.transform.DOMove(m_dragStart, 0.3f);
        }

        public void Deactivate() => m_dragged = null;
    }
}
