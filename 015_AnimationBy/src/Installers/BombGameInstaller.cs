using UnityEngine;
using Zenject;

namespace Installers
{
    /// <summary>
    /// This asset appears in the editor's Create menu. It binds, for the bomb, its modules and the
    /// instrument gifts: the serialized instruments controller, the bonus levels with their configs,
    /// the main camera, the feedback view, the level goal, and the sharing's Snapchat manager and
    /// screenshoter.
    /// </summary>
    [CreateAssetMenu(fileName = nameof(BombGameInstaller),
        menuName = "Installers/" + nameof(BombGameInstaller))]
    public class BombGameInstaller : ScriptableObjectInstaller<BombGameInstaller>
    {
        [SerializeField]
        private InstrumentsController instrumentsController;

        [SerializeField]
        private BonusLevelsConfig bonusLevelsConfig;

        [SerializeField]
        private BonusLevelGiftsToIcons bonusLevelGiftsToIcons;

        [Header("The level manager's configs")]
        [SerializeField]
        private BombsLevelConfigAddressable bombsLevelConfig;

        [SerializeField]
        private ObjectLevelConfig objectLevelConfig;

        [SerializeField]
        private Modules.Rooms.Scripts.Configs.RoomsConfig roomsConfig;

        [SerializeField]
        private PromoteLevelsConfig promoteLevelsConfig;
        
        
        public override void InstallBindings()
        {
            Container.BindInstance(instrumentsController);
            Container.BindInstance(bonusLevelsConfig);
            Container.BindInstance(bonusLevelGiftsToIcons);
            Container.Bind<BonusLevelsController>().AsSingle();
            Container.BindInstance(promoteLevelsConfig);
            Container.Bind<SnapchatResultSharing>().AsSingle();
            Container.Bind<Camera>().FromInstance(Camera.main);
            Container.Bind<FeedbackView>().FromComponentInHierarchy().AsSingle();
            Container.Bind<LevelGoalUI>().FromComponentInHierarchy().AsSingle();
            Container.BindInstance(bombsLevelConfig);
            Container.BindInstance(objectLevelConfig);
            Container.BindInstance(roomsConfig);
            Container.Bind<RoomsController>().FromComponentInHierarchy().AsSingle();
            Container.Bind<BombGameManager>().FromComponentInHierarchy().AsSingle();
            Container.Bind<CALRIRO.GradientBackground>().FromComponentInHierarchy().AsSingle();
            // The main background is the gradient background's sprite.
            Container.Bind<SpriteRenderer>().FromMethod(c => c.Resolve<CALRIRO.GradientBackground>().GetComponent<SpriteRenderer>());
            Container.Bind<SnapchatManager>().FromComponentInHierarchy().AsSingle();
            Container.Bind<TransparentScreenshoter>().FromComponentInHierarchy().AsSingle();
            instrumentsController.Init();
        }
    }
}
