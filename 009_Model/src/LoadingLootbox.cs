/*
 * Loading step that builds the lootbox start-up command from the step's scene settings and runs
 * it, moving on to the next step on success or failing the load otherwise.
 */
using UI.Views.Panels;
using Zenject;

public class LoadingLootbox : Loading
{
    private InitLootboxCommand.Factory _initLootboxCommandFactory;

    [Inject]
    private void Initialize(InitLootboxCommand.Factory commandFactory)
    {
        _initLootboxCommandFactory = commandFactory;
    }
    
    protected override void Run()
    {
        _initLootboxCommandFactory.Create(m_scenes).Execute(successCase =>
        {
            if (successCase)
            {
                NextLoading();
            }
            else
            {
                LoadingFailed();
            }
        });
    }
}
