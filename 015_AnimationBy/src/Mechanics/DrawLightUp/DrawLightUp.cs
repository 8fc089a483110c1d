/*
 * Runs a puzzle of coloured wires. Starting the module subscribes to the static wire-connected
 * event and starts each wire; deactivating it unsubscribes and deactivates them. When a wire
 * connects, every other wire with the same dot colour is hidden, unless it is already connected or
 * is listed in its ConnectedWires. The module then completes once all wires still shown are
 * connected.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mechanics.DrawLightUp
{
    public class DrawLightUp : GameModeModule
    {
        [SerializeField] private List<ColorWireDrawing> m_wireDrawings;
        
        public override ModuleType ModuleType => ModuleType.DrawLightUp;

        public override void StartModule()
        {
            base.StartModule();

            InitWires();
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();

            DeactivateWires();
        }

        private void InitWires()
        {
            ColorWireDrawing.OnWireConnected += OnWireConnected;
            
            foreach (var drawLights in m_wireDrawings)
            {
                drawLights.StartModule();
            }
        }

        private void DeactivateWires()
        {
            ColorWireDrawing.OnWireConnected -= OnWireConnected;
            
            foreach (var drawLights in m_wireDrawings)
            {
                drawLights.DeactivateModule();
            }
        }

        private void OnWireConnected(ColorWireDrawing colorWireDrawing)
        {
            foreach (var drawLights in m_wireDrawings)
            {
                // Wires listed as connected to the wire just joined are kept, whatever their
                // colour.
                if(drawLights.ConnectedWires.Count(wire => wire == colorWireDrawing) > 0)
                    continue;
                
                if(drawLights == colorWireDrawing || drawLights.DotColor != colorWireDrawing.DotColor)
                    continue;

                // A hidden wire drops out of the completion check below, because that check counts
                // active objects only.
                if(drawLights.IsConnected == false)
                    drawLights.DisableColorWire();
            }

            // The module is solved once every wire still shown is connected.
            if (!completed && m_wireDrawings.Where(wire => wire.gameObject.activeSelf).All(wire => wire.IsConnected))
                CompletedModule();
        }
    }
}
