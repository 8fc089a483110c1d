using System.Collections.Generic;
using UI.Views.Panels;
using UnityEngine;
using Zenject;

/// <summary>
/// Binds the factory of the lootbox's start-up command.
/// </summary>
public class LootboxInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.BindFactory<List<SceneLoadingSettings>, InitLootboxCommand, InitLootboxCommand.Factory>();
    }
}
