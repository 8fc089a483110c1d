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

    public override void Execute() { }
}
