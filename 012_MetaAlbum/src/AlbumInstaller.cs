using Commands.custom.installers;
using UnityEngine;
using Zenject;

/// <summary>
/// Scene-level installer; its bindings belong in InstallBindings.
/// </summary>
public class AlbumInstaller : MonoInstaller
{
    public override void InstallBindings() { }
}
