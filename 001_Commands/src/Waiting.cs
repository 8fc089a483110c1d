using UnityEngine;

using Commands;

/// <summary>
/// Scene component that provides a command to wait on.
/// </summary>
public abstract class Waiting : MonoBehaviour
{
    public abstract AbstractCommand GetWaiter();
}
