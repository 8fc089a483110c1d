using System.Collections.Generic;
using Commands;
using Commands.custom;
using Model;
using MyLogger;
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

    public override void Execute()
    {
    }

    /// <summary>
    /// Zenject factory for creating this start-up command.
    /// </summary>
    public class Factory : PlaceholderFactory<InitWorkshopCommand>
    {
    }
}
