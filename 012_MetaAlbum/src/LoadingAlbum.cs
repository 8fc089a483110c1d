using zeus.log;
using Zenject;

public class LoadingAlbum : Loading
{
    private InitAlbumCommand.Factory _initAlbumcourtCommandFactory;

    /// <summary>
    /// Zenject calls this private method after construction to supply the factory.
    /// </summary>
    [Inject]
    private void Initialize(InitAlbumCommand.Factory commandFactory) { }

    protected override void Run() { }
}
