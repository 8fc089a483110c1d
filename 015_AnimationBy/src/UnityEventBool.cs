using System;
using UnityEngine.Events;

/// <summary>
/// A UnityEvent with a bool argument (ModuleClass raises it on start and on completion with its
/// show-instrument flag).
/// </summary>
[Serializable]
public class UnityEventBool : UnityEvent<bool>
{
}
