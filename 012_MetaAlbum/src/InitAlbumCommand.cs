using System.Collections.Generic;
using Commands;
using Commands.custom;
using UnityEngine;

/// <summary>
/// Runs the scene-loading commands for the collection screen.
/// </summary>
public class InitAlbumCommand : AbstractCommand
{
    private readonly MacroCommandsFactory _macroCommandsFactory;
    private readonly LoadSceneCommand.Factory _loadSceneCommandFactory;
    /// <summary>
    /// Scene settings that this command works from.
    /// </summary>
    private List<SceneLoadingSettings> _scenes;

    public InitAlbumCommand(List<SceneLoadingSettings> scenes, MacroCommandsFactory macroCommandsFactory,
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
        var sequence = _macroCommandsFactory.Create(MacroCommandType.Sequence);
        foreach (var scene in _scenes)
            sequence.Add(_loadSceneCommandFactory.Create(scene));
        sequence.Completed += (command, result) => OnCompleted(result);
        sequence.Execute();
    }

    /// <summary>
    /// Takes the scenes of the loader that runs the command.
    /// </summary>
    public class Factory : Zenject.PlaceholderFactory<List<SceneLoadingSettings>, InitAlbumCommand>
    {
    }
}
