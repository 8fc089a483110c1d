using System.Collections.Generic;
using UnityEngine;

/// <summary>The scene's pool of screw drivers that are done.</summary>
public class ScrewDriverBehaviour : MonoBehaviour
{
    public static ScrewDriverBehaviour Instance { get; private set; }

    public readonly List<ScrewDriversInterface> ScrewDriverPool = new List<ScrewDriversInterface>();

    private void Awake()
    {
        Instance = this;
    }
}
