using System;
using UnityEngine;

/// <summary>
/// How a UI3DObject's model appears in its light case: the length and curve of its scale-up.
/// </summary>
[Serializable]
public class LightCaseConfig
{
	public float appearAnimationDuration;
	public AnimationCurve appearAnimationCurve;
}
