using System;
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

    public InitLootboxCommand(List<SceneLoadingSettings> scenes, MacroCommandsFactory macroCommandsFactory,
        LoadSceneCommand.Factory loadSceneCommandFactory)
    {
        _scenes = scenes;
        _macroCommandsFactory = macroCommandsFactory;
        _loadSceneCommandFactory = loadSceneCommandFactory;
    }

    /// <summary>
    /// Loads the scenes one after another and completes when the last has loaded.
    /// </summary>
    public override void Execute()
    {
        var loadScenes = _macroCommandsFactory.Create(MacroCommandType.Sequence);
        foreach (var scene in _scenes)
        {
            loadScenes.Add(_loadSceneCommandFactory.Create(scene));
        }
        loadScenes.Completed += OnLoadScenesCompleted;
        loadScenes.Execute();
    }

    /// <summary>
    /// Executes the command and hands its result to the callback.
    /// </summary>
    public void Execute(Action<bool> callback)
    {
        Completed += (completedCommand, result) => callback(result);
        Execute();
    }

    /// <summary>
    /// The signature matches a command-completion callback, taking the finished command and its
    /// result flag.
    /// </summary>
    private void OnLoadScenesCompleted(ICommand completedCommand, bool result)
    {
        completedCommand.Completed -= OnLoadScenesCompleted;
        OnCompleted(result);
    }

    /// <summary>
    /// Takes the scenes of the loader that runs the command.
    /// </summary>
    public class Factory : PlaceholderFactory<List<SceneLoadingSettings>, InitLootboxCommand>
    {
    }
}
