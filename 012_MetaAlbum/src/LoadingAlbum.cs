using Zenject;

public class LoadingAlbum : Loading
{
    private InitAlbumCommand.Factory _initAlbumCommandFactory;

    /// <summary>
    /// Zenject calls this private method after construction to supply the factory.
    /// </summary>
    [Inject]
    private void Initialize(InitAlbumCommand.Factory commandFactory)
    {
        _initAlbumCommandFactory = commandFactory;
    }

    /// <summary>
    /// The album is loaded once InitAlbumCommand has loaded its scenes.
    /// </summary>
    protected override void Run()
    {
        var command = _initAlbumCommandFactory.Create(m_scenes);

        Execute(command);
    }
}
