using System;
using Lean.Touch;
using UnityEngine;

namespace Module.Dots
{
    /// <summary>
    /// A cell of the dots module: a generator of its colour or a plain cell (white), the cable drawn on it, its
    /// path and the four sides the path leaves it through. It reports a finger that goes down on it, and that
    /// finger's release.
    /// </summary>
    public class Tile : MonoBehaviour
    {
        [SerializeField] private TileGenerator m_generator = new TileGenerator();
        [SerializeField] private TileCable m_cable = new TileCable();
        [SerializeField] private Transform m_pathParent;

        private readonly TileCollider m_collider = new TileCollider();
        private TilePath m_path;
        private LeanFinger m_finger;

        public Vector3Int ModulePosition { get; set; }
        public Action<LeanFinger> OnFingerDown { get; set; }
        public Action<LeanFinger> OnFingerUp { get; set; }

        public TileGenerator Generator => m_generator;
        public bool ContainsGenerator => m_generator.Color != Color.white;
        public TileCable Cable => m_cable;
        public TileCollider Collider => m_collider;
        public TilePath Path => m_path ??= new TilePath(m_pathParent, m_collider);

        private void OnEnable()
        {
            LeanTouch.OnFingerDown += FingerDown;
            LeanTouch.OnFingerUp += FingerUp;
        }

        private void OnDisable()
        {
            LeanTouch.OnFingerDown -= FingerDown;
            LeanTouch.OnFingerUp -= FingerUp;
        }

        private void FingerDown(LeanFinger finger)
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(finger.ScreenPosition), out RaycastHit hit) && hit.transform == transform)
            {
                m_finger = finger;
                OnFingerDown?.Invoke(finger);
            }
        }

        private void FingerUp(LeanFinger finger)
        {
            if (finger != m_finger)
                return;
            m_finger = null;
            OnFingerUp?.Invoke(finger);
        }
    }
}
