/// <summary>
/// Exposes the current GameModeModule zoom state to implementers, read-only.
/// </summary>
public interface IPlugZoomState
{
    GameModeModule.ZoomState ZoomState { get; }
}
