/*
 * Names the three states of a drawing: clean, being drawn, and water visible.
 */
using UnityEngine;

public enum DrawState { Clean, Draw, WaterVisible }
