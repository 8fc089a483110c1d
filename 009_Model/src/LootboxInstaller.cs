using UI.Views.Panels;
using UnityEngine;
using Zenject;

/// <summary>
/// Has no bindings of its own.
/// </summary>
public class LootboxInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
    }
}
