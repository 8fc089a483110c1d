/*
 * Draws a coloured wire and announces its connection through a static event. StartModule hooks a
 * collision listener that clears the drawn mesh, and a click handler that resets every wire in
 * m_connectedWires; DeactivateModule unhooks both. Selection tints the start mesh, or each point
 * mesh, blue, and otherwise the wire's colour; in 3D it also pushes that colour into the active
 * particle systems. ResetModule clears the connected flag, stops coroutines, clears the mesh and
 * deselects.
 */
using System;
using Mechanics.SandBox;
using Module;
using UnityEngine;

namespace Mechanics.DrawLightUp
{
    public class ColorWireDrawing: WireDrawingTrajectory.WireDrawing
    {
        public static event Action<ColorWireDrawing> OnWireConnected = delegate { };
        
        [SerializeField] private MeshRenderer[] m_pointsMeshRenderer;
        [SerializeField] private ParticleSystem[] particleSystems;
        [SerializeField] private MeshCollisionListener m_meshCollisionListener;

        private ColorMeshDrawing m_colorMeshDrawing;
        private bool m_isConnected;

        public bool IsConnected => m_isConnected;

        public override void StartModule()
        {
            base.StartModule();
            
            m_meshCollisionListener.EventMeshCollision += OnMeshCollision;
            // The cast expects the inherited drawer to be a ColorMeshDrawing, and a drawer of any
            // other type throws InvalidCastException here.
            m_colorMeshDrawing = (ColorMeshDrawing) m_meshDrawer;
            this.OnClickMesh += OnMeshClicked;
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();
            
            m_meshCollisionListener.EventMeshCollision -= OnMeshCollision;
            this.OnClickMesh -= OnMeshClicked;
        }

        protected override void Start()
        {
            m_isConnected = false;
            
            base.Start();
            
            SetModuleSelected(false);

            if (IsPointsNode)
            {
                m_plugStartMesh = m_lineStart.GetComponent<MeshRenderer>();
                m_plugEndMesh = m_lineEnd.GetComponent<MeshRenderer>();
            }
        }

        protected override void OnWireConnect()
        {
            m_isConnected = true;

            OnWireConnected?.Invoke(this);
        }

        protected override bool DrawMesh(RaycastHit hit)
        {
            Transform thisTransform = transform;
            
            // The ray starts at this object's position and runs along its forward axis, not from
            // the hit.
            Ray ray = new Ray(thisTransform.position, thisTransform.forward);

            // The range comes from the wire settings and the layer mask from the global drawing
            // settings.
            return m_colorMeshDrawing.DrawMesh(ray, 0.95f,_wireDrawingSettings.Distance, 0.35f, GameplayConfigsV2.instance.DrawingSettings.Mask);
        }
        
        protected override void SetModuleSelected(bool isSelected)
        {
            base.SetModuleSelected(isSelected);
            
            // In 2D the shared material is tinted, which changes every renderer that uses it. In
            // 3D, .material gives each renderer its own copy.
            if (is2D)
                m_plugStartMesh.sharedMaterial.color = isSelected ? Color.blue : m_color;
            else
            {
                if (IsPointsNode)
                {
                    foreach (var point in m_pointsMeshRenderer)
                        point.material.color = isSelected ? Color.blue : m_color;
                }
                else
                    m_plugStartMesh.material.color = isSelected ? Color.blue : m_color;

                SetElementsColor();
            }
        }

        public override void ResetModule()
        {
            m_isConnected = false;
            StopAllCoroutines();
            m_colorMeshDrawing?.ResetMesh();
            SetModuleSelected(false);
        }

        public void DisableColorWire()
        {
            gameObject.SetActive(false);
        }

        private void SetElementsColor()
        {
            foreach (var particleSystem in particleSystems)
            {
                // Inactive particle systems keep their old colour.
                if(particleSystem.gameObject.activeInHierarchy == false)
                    continue;

                // MainModule is a struct whose setters write straight through to the particle
                // system, so setting the local copy is enough.
                ParticleSystem.MainModule particleMain = particleSystem.main;
                particleMain.startColor = m_color;
            }
        }

        protected void OnMeshCollision()
        {
            m_colorMeshDrawing.ResetMesh();
        }

        private void OnMeshClicked(ColorWireDrawing wireDrawing)
        {
            // A click resets every wire in this wire's connected list. The clicked wire itself is
            // reset only if it is in that list.
            foreach (ColorWireDrawing colorWireDrawing in m_connectedWires)
            {
                colorWireDrawing.ResetModule();   
            }
        }
    }
}
