using UnityEngine;

/// <summary>
/// Marks the module that a view belongs to; views hold it as a serialized reference.
/// </summary>
public class ModuleRegistrar : MonoBehaviour
{
}
