using System;
using System.Collections.Generic;
using Lean.Touch;
using Mechanics.DrawLightUp;
using UnityEngine;

namespace Mechanics.SandBox
{
    /// <summary>The wires that the player draws with the finger from a start dot to an end dot.</summary>
    public static class WireDrawingTrajectory
    {
        [Serializable]
        public struct WireDrawingSettings
        {
            /// <summary>The length of one drawn step.</summary>
            public float Distance;
        }

        /// <summary>
        /// A wire drawn from its start dot: the finger down on the start dot begins it, the drawing head (this
        /// object) follows the finger step by step while the mesh can be drawn, and reaching the end dot
        /// connects it.
        /// </summary>
        public abstract class WireDrawing : ModuleClass
        {
            [SerializeField] protected MonoBehaviour m_meshDrawer;
            [SerializeField] protected MeshRenderer m_plugStartMesh;
            [SerializeField] protected MeshRenderer m_plugEndMesh;
            [SerializeField] protected Transform m_lineStart;
            [SerializeField] protected Transform m_lineEnd;
            [SerializeField] protected Color m_color;
            [SerializeField] protected bool is2D;
            [SerializeField] private bool m_isPointsNode;
            [SerializeField] protected WireDrawingSettings _wireDrawingSettings;
            [SerializeField] protected List<ColorWireDrawing> m_connectedWires = new List<ColorWireDrawing>();

            private bool m_isDrawing;
            private bool m_isSelected;

            /// <summary>Raised when the player clicks the wire's drawn mesh.</summary>
            public event Action<ColorWireDrawing> OnClickMesh;

            public override ModuleType ModuleType => ModuleType.DrawingWire;
            public bool IsPointsNode => m_isPointsNode;
            public bool IsSelected => m_isSelected;
            /// <summary>The wires linked to this one (kept when a rival of the colour connects).</summary>
            public IEnumerable<ColorWireDrawing> ConnectedWires => m_connectedWires;
            /// <summary>The colour of the wire's dots.</summary>
            public Color DotColor => m_color;

            public override void StartModule()
            {
                base.StartModule();
                foreach (MeshClickListener listener in m_meshDrawer.GetComponentsInChildren<MeshClickListener>(true))
                    listener.SetColorWireDrawing(this as ColorWireDrawing);
                MeshClickListener.EventMeshClicked += OnMeshClickListenerClicked;
                LeanTouch.OnFingerDown += OnDrawDown;
                LeanTouch.OnFingerSet += OnDrawSet;
                LeanTouch.OnFingerUp += OnDrawUp;
            }

            public override void DeactivateModule()
            {
                base.DeactivateModule();
                MeshClickListener.EventMeshClicked -= OnMeshClickListenerClicked;
                LeanTouch.OnFingerDown -= OnDrawDown;
                LeanTouch.OnFingerSet -= OnDrawSet;
                LeanTouch.OnFingerUp -= OnDrawUp;
                m_isDrawing = false;
            }

            public override void ResetModule()
            {
                transform.position = m_lineStart.position;
            }

            /// <summary>Called once the head reaches the end dot.</summary>
            protected virtual void OnWireConnect()
            {
            }

            /// <summary>Draws the next step of the mesh ahead of the head; false when it may not be drawn.</summary>
            protected virtual bool DrawMesh(RaycastHit hit) => true;

            protected virtual void SetModuleSelected(bool isSelected)
            {
                m_isSelected = isSelected;
            }

            private void OnMeshClickListenerClicked(ColorWireDrawing wire)
            {
                if (wire == this)
                    OnClickMesh?.Invoke(wire);
            }

            private void OnDrawDown(LeanFinger finger)
            {
                if (!IsModuleActive || !gameObject.activeInHierarchy)
                    return;
                if (!Physics.Raycast(finger.GetWorldRay(), out RaycastHit hit, 100f) || hit.transform != m_lineStart)
                    return;
                ResetModule();
                m_isDrawing = true;
                SetModuleSelected(true);
            }

            /// <summary>The head steps toward the point under the finger, drawing as it goes, until it is stopped.</summary>
            private void OnDrawSet(LeanFinger finger)
            {
                if (!m_isDrawing || !Physics.Raycast(finger.GetWorldRay(), out RaycastHit hit, 100f))
                    return;
                Vector3 target = new Vector3(hit.point.x, hit.point.y, transform.position.z);
                float step = Mathf.Max(_wireDrawingSettings.Distance, 0.01f);
                while ((target - transform.position).magnitude > 1e-4f)
                {
                    Vector3 offset = target - transform.position;
                    transform.rotation = Quaternion.LookRotation(offset);
                    if (!DrawMesh(hit))
                        return;
                    transform.position += offset.normalized * Mathf.Min(step, offset.magnitude);
                    if (m_lineEnd.GetComponent<Collider>().bounds.Contains(new Vector3(transform.position.x, transform.position.y, m_lineEnd.position.z)))
                    {
                        m_isDrawing = false;
                        SetModuleSelected(false);
                        OnWireConnect();
                        return;
                    }
                }
            }

            private void OnDrawUp(LeanFinger finger)
            {
                if (!m_isDrawing)
                    return;
                m_isDrawing = false;
                SetModuleSelected(false);
            }
        }
    }
}
