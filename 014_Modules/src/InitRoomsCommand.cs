using System.Collections.Generic;
using Commands;
using Commands.custom;

public class InitRoomsCommand : AbstractCommand
{
    // Fields
    private readonly MacroCommandsFactory _macroCommandsFactory; // 0x10
    /// <summary>
    /// The factory makes the command that loads saved rooms. The loaded scenes need that data, so
    /// loading runs before them.
    /// </summary>
    private readonly LoadRoomsCommand.Factory _loadWorkshopCommandFactory; // 0x14
    private readonly LoadSceneCommand.Factory _loadSceneCommandFactory; // 0x18
    /// <summary>
    /// Scenes to load once the room data is ready; the list is not readonly.
    /// </summary>
    private List<SceneLoadingSettings> _scenes; // 0x1C

    public override void Execute() { }

    /// <summary>
    /// Receives the command and whether it succeeded, so a failed load can be told apart from a
    /// finished one.
    /// </summary>
    private void OnMacroCommandCompleted(ICommand completedCommand, bool result) { }
}
