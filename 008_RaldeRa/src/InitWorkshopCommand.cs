using System.Collections.Generic;
using Commands;
using Commands.custom;
using Model;
using UnityEngine;
using Zenject;

/// <summary>
/// Start-up command that chains workshop data loading and scene loading.
/// </summary>
public class InitWorkshopCommand : AbstractCommand
{
    private readonly MacroCommandsFactory _macroCommandsFactory;
    private readonly LoadWorkshopCommand.Factory _loadWorkshopCommandFactory;
    private readonly LoadSceneCommand.Factory _loadSceneCommandFactory;

    /// <summary>
    /// Scene loading settings consumed when the workshop scenes are loaded.
    /// </summary>
    private List<SceneLoadingSettings> _scenes;

    public InitWorkshopCommand(List<SceneLoadingSettings> scenes, MacroCommandsFactory macroCommandsFactory,
        LoadWorkshopCommand.Factory loadWorkshopCommandFactory, LoadSceneCommand.Factory loadSceneCommandFactory)
    {
        _scenes = scenes;
        _macroCommandsFactory = macroCommandsFactory;
        _loadWorkshopCommandFactory = loadWorkshopCommandFactory;
        _loadSceneCommandFactory = loadSceneCommandFactory;
    }

    /// <summary>
    /// Loads the workshop's data, then requests its scenes and completes.
    /// </summary>
    public override void Execute()
    {
        var loadWorkshop = _loadWorkshopCommandFactory.Create();
        loadWorkshop.Completed += (completedCommand, result) =>
        {
            foreach (var scene in _scenes)
                _loadSceneCommandFactory.Create(scene).Execute();
            OnCompleted(true);
        };
        loadWorkshop.Execute();
    }

    /// <summary>
    /// Zenject factory for creating this start-up command; it takes the scenes of the loader that runs it.
    /// </summary>
    public class Factory : PlaceholderFactory<List<SceneLoadingSettings>, InitWorkshopCommand>
    {
    }
}
