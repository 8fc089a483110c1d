/*
 * Builds a sequence macro command that first loads rooms and then loads each given scene in list
 * order. It runs the sequence and completes with the sequence's result. The scene list comes from
 * the factory argument.
 */
using System.Collections.Generic;
using Commands;
using Commands.custom;

public class InitRoomsCommand : AbstractCommand
{
    // Fields
    private readonly MacroCommandsFactory _macroCommandsFactory;
    private readonly LoadRoomsCommand.Factory _loadRoomsCommandFactory;
    private readonly LoadSceneCommand.Factory _loadSceneCommandFactory;
    private List<SceneLoadingSettings> _scenes;

    public InitRoomsCommand(List<SceneLoadingSettings> scenes, MacroCommandsFactory macroCommandsFactory,
        LoadRoomsCommand.Factory loadRoomsCommandFactory, LoadSceneCommand.Factory loadSceneCommandFactory)
    {
        _scenes = scenes;
        _macroCommandsFactory = macroCommandsFactory;
        _loadRoomsCommandFactory = loadRoomsCommandFactory;
        _loadSceneCommandFactory = loadSceneCommandFactory;
    }

    public override void Execute()
    {
        var sequence = _macroCommandsFactory.Create(MacroCommandType.Sequence);
        // The rooms load is added before any scene, so room data is queued ahead of scenes. With
        // an empty scene list, the sequence holds only the rooms load.
        sequence.Add(_loadRoomsCommandFactory.Create());
        foreach (var scene in _scenes)
            sequence.Add(_loadSceneCommandFactory.Create(scene));

        // The handler is subscribed before Execute, so a completion raised during Execute itself
        // is not missed.
        sequence.Completed += OnMacroCommandCompleted;
        sequence.Execute();
    }

    private void OnMacroCommandCompleted(ICommand completedCommand, bool result)
    {
        // Detaches from the command that raised the event so it no longer holds this handler.
        completedCommand.Completed -= OnMacroCommandCompleted;
        OnCompleted(result);
    }

    /// <summary>
    /// Takes the scenes of the loader that runs the command.
    /// </summary>
    public class Factory : Zenject.PlaceholderFactory<List<SceneLoadingSettings>, InitRoomsCommand>
    {
    }
}
