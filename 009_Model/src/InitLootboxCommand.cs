using System.Collections.Generic;
using Commands;
using Commands.custom;
using Model.Item;
using Model.User;
using UnityEngine;
using Zenject;

/// <summary>
/// Startup command for the loot chest feature. It holds factories for macro and scene-load commands
/// and the list of scenes to load.
/// </summary>
public class InitLootboxCommand : AbstractCommand
{
    private readonly MacroCommandsFactory _macroCommandsFactory = null;
    private readonly LoadSceneCommand.Factory _loadSceneCommandFactory = null;
    private List<SceneLoadingSettings> _scenes = null;

    public override void Execute()
    {
    }

    /// <summary>
    /// The signature matches a command-completion callback, taking the finished command and its
    /// result flag.
    /// </summary>
    private void OnLoadScenesCompleted(ICommand completedCommand, bool result)
    {
    }
}
