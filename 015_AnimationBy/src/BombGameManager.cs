using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cinemachine;
using Commands.custom;
using DG.Tweening;
using TMPro;
using Model.User;
using RaldeRa.PeriodicReward.Commands;
using Modules.Rooms.Scripts;
using Modules.Rooms.Scripts.Configs;
using Modules.Rooms.Scripts.UI;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UIManager = LevelUIManager;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Zenject;
using Random = UnityEngine.Random;

public partial class BombGameManager : MonoBehaviour, CashMachineCalculation.IPassiveIncomeBlocker, LoadingController.ILoadingWaiter, IMarketingGameController
{
    [Inject]
    private ModulesController m_modulesController;
    [Inject]
    private ShowPeriodicRewardCommand.Factory m_periodicRewardCommandFactory;
    
    [Inject]
    private DiContainer m_DiContainer;
    
    [Inject]
    private FeedbackView m_feedbackView;
    
    [Inject]
    private ObjectLevelConfig m_objectLevelConfig;
    
    [Inject]
    private GiftsResources m_giftsResources;
    
    [Inject]
    private PromoteLevelsConfig m_promoteLevelsConfig;
    
    [Inject]
    private Modules.Rooms.Scripts.Configs.RoomsConfig m_roomsConfig;

    [Inject]
    private AudioManager m_audioManager;
    
    public static BombGameManager instance;

    public Model.User.User User { get; private set; }
    public SaveUserCommand SaveUserCommand { get; private set; }

    private SaveUserCommand.Factory SaveUserCommandFactory { get; set; }

    public Transform BombsRoot => m_bombsRoot;
    
    public bool IsLevelSkipped { get; set; }
    
    protected int ReviveCounter
    {
        get => PlayerPrefs.GetInt("ReviveCounter", 0);
        set => PlayerPrefs.SetInt("ReviveCounter", value);
    }
    
    protected int ReviveSessionCounter
    {
        get => PlayerPrefs.GetInt("ReviveSessionCounter", 0);
        set => PlayerPrefs.SetInt("ReviveSessionCounter", value);
    }
    
    public int AttemptsCounter
    {
        get => PlayerPrefs.GetInt("LevelAttemptCounter", 0);
        protected set => PlayerPrefs.SetInt("LevelAttemptCounter", value);
    }

    protected int LevelStartSessionCounter
    {
        get => PlayerPrefs.GetInt("LevelStartSessionCounter", 1);
        set => PlayerPrefs.SetInt("LevelStartSessionCounter", value);
    }

    private readonly CompositeDisposable _disposables = new CompositeDisposable();

    public BombInfo CurrentBomb
    {
        get => currentBomb;
        set
        {
            var previousBomb = currentBomb;
            currentBomb = value;
            OnBombChanged?.Invoke(previousBomb, currentBomb);
        }
    }

    private AssetReferenceGameObject CurrentBombAsset
    {
        get => m_currentBombAsset;
        set => m_currentBombAsset = value;
    }

    public ModuleInstruments InstrumentsConfig => _instrumentsController.InstrumentsConfig;

    public int playerOverallProgress
    {
        get => _playerOverallProgress;
        set => _playerOverallProgress = value;
    }

    public int CurrentLevel => PlayerPrefs.GetInt("CurrentLevel", 1);
    protected int CurrentLevelProgression
    {
        get => PlayerPrefs.GetInt("CurrentLevelProgression", 0);
        set => PlayerPrefs.SetInt("CurrentLevelProgression", value);
    }

    public float BombCameraView => bombCamera.fieldOfView;
    
    private SignalBus m_signalBus;
    
    public Tool tool;
    [Space]
    [Header("Gameplay variables")]
    public bool useTools;
    [SerializeField] private bool invertedRotation;
    [SerializeField] private float rotationSensitivity;
    [SerializeField] private int rotationSpeed;
    [SerializeField] protected int m_minStartLevelsCount = 8;

    private bool gameplayTouchStarted;
    private float tapMaxDistance;
    private Vector2 touchStartPosition;
    private Vector2 touchEndPosition;
    private float minSwipeDistance;
    private float swipeAngle;
    private Quaternion targetBombRotation;
    private Vector3 bombsStartingRotation;
    private Vector2 slideStart;
    private Vector3 mouseReferencePosition;
    [SerializeField] private float mouseRotationSensitivity;
    [SerializeField] private float mouseRotationSpeed;

    [Space]
    [Header("Bomb variables")]
    [SerializeField] private Vector3 bombScenePosition;
    [Header("Bomb's Infos")]
    [SerializeField] protected bool useBombsExtraTime = true;
    [Tooltip("Always use boxes for vanilla")][SerializeField] protected BombsLevelConfig levelBombs;
    [Inject] protected BombsLevelConfigAddressable BombsLevelConfigAddressable;
    protected BombsLevelConfigAddressable.BombInfo[] allBombInfos;

    [Space]
    [Header("Modules")]
    [SerializeField] private int modulesToSolve = 5;
    [Tooltip("Current modules to solve")]
    private HashSet<ModuleClass> m_ModulesSolvedHashSet = new HashSet<ModuleClass>();
    private HashSet<ModuleClass> m_ModulesToSolve = new HashSet<ModuleClass>();
    
    private int[] modulesOrder;
    
    protected List<Tool> availableTools = new List<Tool>();
    [SerializeField] private int instructionsChecksAvailable = 3;
    private int currentInstructionsChecksAvailable;

    protected bool secondChanceUsed;
    protected int m_ReviveCounter;

    public enum GameState
    {
        Menu,
        Ready,
        Transition,
        Play,
        Reward,
        Score,
        RankUp,
        LevelSelection,
        ExtraEventTimeOut,
        ExtraEventFailedStep,
        Lobby,
    }
    
    public GameState currentGameState;
    private int m_ReviveSessionCounter;
    protected int m_AttemptsCounter;
    protected int m_LevelStartSessionCounter;
    
    protected BombInfo currentBomb;
    
    [Space]
    [Header("Configs")]
    [SerializeField] protected Config m_Config;
    [SerializeField] protected LevelSoftMoneyProfit m_LevelSoftMoneyProfit;
    [SerializeField] protected LevelMultipliers m_LevelMultipliers;
    [SerializeField] protected WheelGiftConfig mWheelGiftConfig;
    [SerializeField] protected GameConfig m_gameConfig;
    [SerializeField] protected RaldetraAdsConfig m_RaldetraAdsConfig;
    [SerializeField] protected LevelsConfig m_LevelsConfig;
    [SerializeField] protected LobbyScreenConfig lobbyScreenConfig;

    [Header("Fake Progress")]
    [Tooltip("Starting value for fake progress.")]
    private int _playerOverallProgress;
    protected bool m_isSessionPlayedOnce;
    protected int currentLevel;
    protected int m_CurrentLevelProgression;
    [Space]
    [Tooltip("Bomb counter on level start")]
    [SerializeField] protected int currentBombAmount = 10;
    [SerializeField] protected int cutterRewardLevel  = 0;
    [SerializeField] protected int screwdriverRewardLevel  = 1;

    private bool readyWindowTouch = false;
    private bool rewardWindowTouch = false;
    private bool rankUpWindowTouch = false;
    private bool menuTouch = false;
    private float previousSecond;
    
    [Space]
    [Header("Visual")]
    [SerializeField] private Vector3 bombCameraPosition;
    [SerializeField] private float bombCameraFieldOfView;
    [Space]
    [Header("UIScreens")]
    [SerializeField] private bool allInstructionsTogether;
    private InstructionUIHelper currentInstructions;
    /// <summary>The game screen's instructions, which list the steps of the bomb being played.</summary>
    private InstructionsPanel instructionsPanel;
    
    [SerializeField] protected MenuScreen menuScreen;
    [SerializeField] protected GameScreen gameScreen;
    [SerializeField] protected ResultUIScreen m_ResultUIScreen;
    [SerializeField] protected LobbyScreen lobbyScreen;
    [SerializeField] protected UI.Views.Panels.CoinsPanelView m_CoinsPanelView;
    
    [SerializeField] protected GameObject gameOverObject;
    [SerializeField] private Text gameOverText;
    [Tooltip("Text displayed in the popup when player presses the wrong key")]
    [SerializeField] private string wrongActionText = "EXPLODED!!!";
    [Tooltip("Text displayed in the popup when there is no more time")]
    [SerializeField] private string timeUpText = "TIME'S UP";
    
    [SerializeField] protected Slider rankBarUI;
    [SerializeField] protected GameObject defusedPopUpMessage;
    [SerializeField] private TextMeshProUGUI tipsText;
    [SerializeField] private Button showInstructionButton;
    [SerializeField] private TextMeshProUGUI instructionsChecksNumber;
    [HideInInspector]
    public bool inGameInstructions;

    [SerializeField][Header("SFX")]
    private string wrongToolTip = "wrongTool";
    [Space]
    [Header("Sound. Message shown when player defused the bomb")]
    [SerializeField]private string victorySound;
    [SerializeField]private string ingameMusic;
    protected float musicDefaultVolume = 1;
    
    [SerializeField] [Header("Bomb Camera")]
    private Camera m_bombCamera;
    [SerializeField] private GameObject m_camerasRoot;
    [SerializeField] private TransferScreen m_transferScreen;
    [SerializeField] private SkipLevelUI m_skipLevelUI;
    [SerializeField] private LootboxManager m_lootboxManager;
    [SerializeField] private float m_skipDelay = 0.5f;
    [Header("Bonus time the lose screen's ad gives")]
    [SerializeField] private float m_bonusTimePercents = 50f;
    [SerializeField] private float m_bonusTimeMinutes = 10f;
    [SerializeField] private float m_disappearanceTime = 0.5f;
    /// <summary>The level's bomb being played, by its index in the package.</summary>
    private int m_bombIndex;

    public event Action<float> OnTimePenaltyEvent;

    public event Action<BombInfo, BombInfo> OnBombChanged;

    [Inject] private Camera bombCamera;
    [Inject] private LevelGoalUI levelGoalUi;
    private IBlinkEnable m_blinkEnable;
    private bool skipFrame;
    private GameObject m_CurrentBombObject;
    private Coroutine m_ShowMenuCoroutine;
    private Coroutine m_ShowNextBombCoroutine;
    private Coroutine m_HideGameOverObjectCoroutine;
    protected double m_ProfitSoftMoney;
    protected double m_ResultProfitSoftMoney;
    protected int m_ProfitMultiplier;
    protected int m_ProfitMultiplierTryIndex;
    [SerializeField] protected float AnimateBombRemovalDelay;
    [SerializeField] protected float HidePopUpDelay;
    [SerializeField] protected float EndCurrentLevelDelay;
    [SerializeField] protected float LevelUpDelay;
    private Coroutine m_changeCameraViewCoroutine;
    [Inject] private InstrumentsController _instrumentsController;
    [SerializeField] private Transform m_bombsRoot;
    [SerializeField] private Renderer m_targetShopBombSize;
    [Inject] private CALRIRO.GradientBackground m_gradient;
    [Inject] private SpriteRenderer m_mainBackground;
    protected int m_MarketingLevel;
    private Vector3 m_curBombOrigScale;
    private Vector3 m_targBombShopScale;
    private bool m_isShopShowed;
    private WorkshopView m_workshopView;
    private float m_lastTouchTime;
    private int _lastInstrumentInteractionFrame;
    private int _touchBeginId;
    private AssetReferenceGameObject m_lastLoaded;
    private bool m_isLoadingLevelAsset;
    private AssetReferenceGameObject m_currentBombAsset;

    public HashSet<ModuleClass> ModulesToSolve
    {
        get => m_ModulesToSolve;
    }

    public Config Config => m_Config;

    public bool IsCanRotate { get; set; }

    [Inject]
    public BonusLevelsController BonusLevelsController { get; }

    [Inject]
    public RoomsController RoomItemPreview { get; }

    /// <summary>The workshop's passive-income popup waits while a level is played.</summary>
    public bool IsCanShowPopup => currentGameState != GameState.Play;

    private bool FullScreenBackAvailable => true;
    
    public bool IsVersion1_1 => false;
    public GameObject CurrentBombPrefab => m_currentBombAsset != null ? m_currentBombAsset.Asset as GameObject : null;
    
    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);

        AssetsDatabase.SaveBlockAssets();
    }

    private void OnLoadCompleted()
    {
        StartCoroutine(PrepareGame());
    }

    /// <summary>The game is loaded: the player's level is packed and the menu offers it.</summary>
    private IEnumerator PrepareGame()
    {
        yield return null;
        LoadData();
        SetBombPackage(CurrentLevel);
        RoomItemPreview.StartLevel(CurrentLevel);
        SetAnalyticsLevelAndCoins();
    }

    /// <summary>The analytics' events carry the player's level and coins.</summary>
    private void SetAnalyticsLevelAndCoins()
    {
        RaldetraAdsAnalytics.Instance.LevelNumber = CurrentLevel;
        RaldetraAdsAnalytics.Instance.Coins = User.GetItem<Model.Item.Currency.CoinsCurrency>()?.Value ?? 0;
    }

    [Inject]
    private void Initialize(Model.User.User user, SaveUserCommand.Factory saveUserCommandFactory,
        SignalBus signalBus)
    {

        User = user;
        SaveUserCommandFactory = saveUserCommandFactory;
        SaveUserCommand = SaveUserCommandFactory.Create(User);
        m_signalBus = signalBus;
        
#if UNITY_IOS
    playerOverallProgress = PlayerPrefs.GetInt(EventHelper.PlayerOverallProgress, 0);
#endif

        UIPopup.OnClaimToolByAdClicked += OnClaimToolByAdClicked;
        InterstitialController.OnAutoShow += TryShowInterstitial;
        m_CoinsPanelView.OnSceneStart += m_feedbackView.DisableGameplayFeedback;
        m_CoinsPanelView.OnSceneEnd += m_feedbackView.EnableGameplayFeedback;

        RoomItemPreview.OnLevelStarted += StartLevel;
        BonusLevelsController.OnToolsLevelsMarkerAvailable += ReSubscribeToButton;

        MakeFeedback(null);

        var progress = BonusLevelsController.GetBonusLevelProgress(CurrentLevel);

        transform.SetParent(RoomItemPreview.GameRoot, false);

        CashMachineCalculation.SetBlocker(this);
        GameUIManager.GameController.hud = RoomItemPreview.GameRoot.gameObject;

        LoadingController.Instance.OnLoadCompleteEvent += OnLoadCompleted;
        gameScreen.OnTimeOutEvent += OnTimeOut;
        gameScreen.extraLifeWindow.OnUsedEvent += UseSecondChance;
        gameScreen.extraLifeWindow.OnRefusedEvent += OnReviveRefused;
        m_skipLevelUI.OnSkipLevelEvent += OnSkipLevel;
        m_lootboxManager.OnClosedEvent += OnLootboxClosed;
        m_ResultUIScreen.OnToMenuButtonClickedEvent += OnToMenuButtonClicked;
        m_ResultUIScreen.OnToReplayButtonClickedEvent += OnToReplayButtonClicked;
        m_ResultUIScreen.OnMultiplierAdClickedEvent += OnMultiplierAdClicked;
        m_ResultUIScreen.OnMultiplierAdNoThanksClickedEvent += OnMultiplierAdNoThanksClicked;
        m_ResultUIScreen.OnClaimToolByAdEvent += OnClaimToolByAdClicked;
        m_ResultUIScreen.OnDismissToolEvent += OnDismissToolClicked;
        lobbyScreen.OnPlayButtonClick += OnPlayButtonClickedMenu;
        FindObjectOfType<MarketingDevUI>()?.RegisterMarketingGameController(this);
    }

    /// <summary>The bomb's time ran out: a revive is offered once; without it the bomb explodes and the level is lost.</summary>
    private void OnTimeOut()
    {
        currentGameState = GameState.ExtraEventTimeOut;
        TimeOverShake();
        if (!secondChanceUsed)
        {
            gameScreen.ShowExtraLife();
            return;
        }
        OnReviveRefused();
    }

    private void OnReviveRefused()
    {
        ExplodeBomb();
        RefuseSecondChance();
    }

    /// <summary>The results' lootbox is closed: after a win its coins are given and the menu offers the next level, after a loss the same one.</summary>
    private void OnLootboxClosed()
    {
        m_ResultUIScreen.Close(true);
        if (currentGameState == GameState.Reward)
        {
            // The lootbox offers no multiplier: the coins are paid once.
            m_ProfitMultiplier = 1;
            GiveProfit();
            GoToMenu(false);
        }
        else
        {
            RestartGame();
        }
    }

    private void OnSkipLevel()
    {
        SkipCurrentLevel(m_skipDelay);
    }

    private void OnDestroy()
    {
        instance = null;
        UIPopup.OnClaimToolByAdClicked -= OnClaimToolByAdClicked;
        InterstitialController.OnAutoShow -= TryShowInterstitial;
        m_CoinsPanelView.OnSceneStart -= m_feedbackView.DisableGameplayFeedback;
        m_CoinsPanelView.OnSceneEnd -= m_feedbackView.EnableGameplayFeedback;
        RoomItemPreview.OnLevelStarted -= StartLevel;
        BonusLevelsController.OnToolsLevelsMarkerAvailable -= ReSubscribeToButton;
        if (LoadingController.Instance != null)
            LoadingController.Instance.OnLoadCompleteEvent -= OnLoadCompleted;
        gameScreen.OnTimeOutEvent -= OnTimeOut;
        gameScreen.extraLifeWindow.OnUsedEvent -= UseSecondChance;
        gameScreen.extraLifeWindow.OnRefusedEvent -= OnReviveRefused;
        m_skipLevelUI.OnSkipLevelEvent -= OnSkipLevel;
        m_lootboxManager.OnClosedEvent -= OnLootboxClosed;
        m_ResultUIScreen.OnToMenuButtonClickedEvent -= OnToMenuButtonClicked;
        m_ResultUIScreen.OnToReplayButtonClickedEvent -= OnToReplayButtonClicked;
        m_ResultUIScreen.OnMultiplierAdClickedEvent -= OnMultiplierAdClicked;
        m_ResultUIScreen.OnMultiplierAdNoThanksClickedEvent -= OnMultiplierAdNoThanksClicked;
        m_ResultUIScreen.OnClaimToolByAdEvent -= OnClaimToolByAdClicked;
        m_ResultUIScreen.OnDismissToolEvent -= OnDismissToolClicked;
        lobbyScreen.OnPlayButtonClick -= OnPlayButtonClickedMenu;
    }

    protected virtual void Update()
    {
        if (Time.time - previousSecond > 1)
        {
            AssetsDatabase.SaveBlockAssets();
            previousSecond = Time.time;
        }
        
        if (SettingsPanel.IsPopupOpen || LoadingController.Instance.IsLoading || SaveController.IsProcessing)
            return;

#if UNITY_EDITOR || UNITY_STANDALONE_WIN
        if (currentGameState == GameState.Play)
            KeyBoardUpdate();
#endif

        if (IsSomeTouchOverGameObject())
            return;

        switch (currentGameState)
        {
            case GameState.Menu:
                TouchUpdate();
                break;
            case GameState.Ready:
                TouchUpdate();
                ReadyWindowUpdate();
                break;
            case GameState.Transition:
                break;
            case GameState.Play:
                TouchUpdate();
                break;
            case GameState.Reward:
                break;
            case GameState.Score:
                break;
            case GameState.RankUp:
                break;
#if UNITY_EDITOR
            case GameState.LevelSelection:
                break;
#endif
        }
    }

    private bool IsSomeTouchOverGameObject()
    {
        if (Input.touchCount > 0)
        {
            if (IsPointerOverUiObject(new PointerEventData(EventSystem.current), new List<RaycastResult>()))
                return true;
        }

        return false;
    }

    bool IsPointerOverUiObject(PointerEventData eventDataCurrentPosition, List<RaycastResult> list)
    {
        eventDataCurrentPosition.position =
            new UnityEngine.Vector2(Input.mousePosition.x, Input.mousePosition.y);
    
        EventSystem.current.RaycastAll(eventDataCurrentPosition, list);

        foreach (RaycastResult result in list)
        {
            if (result.gameObject.name != "blocker")
                continue;
            
            if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                return true;
        }

        return false;
    }

    protected virtual void SetupGame(int levelId)
    {
        UpdateSessionAndCurrentInfo();   
        BombStatsCalculator.AddLevelStart(CurrentLevel);

        CreateWorkshopView();

        CheckLoadedPlayerBonuses();

        AssetsDatabase.SaveBlockAssets();

        ShowLobbyScreen();
        SetLobbyState(firstCall : true);
    }

    protected void OnTimePenalty(float penaltyTime)
    {
        OnTimePenaltyEvent?.Invoke(penaltyTime);
    }

    protected virtual void StartGame(int levelId, bool isAnimate)
    {

        CamerasEnable(true);
        
        RoomItemPreview.FadeIn(0f);

        SetupNextBomb(0, false);
    }

    protected void CamerasEnable(bool enable)
    {
        m_camerasRoot.SetActive(enable);
    }

    private void OnBackButtonClick()
    {
        if(FullScreenBackAvailable)
            Application.Quit();
    }

    protected virtual void StartNextBomb(int bombId)
    {
        if (!InterstitialController.AdIsShowing)
        {
            SetupNextBomb(bombId);
        }
        else
        {
            InterstitialController.OnAdClosed += () => { SetupNextBomb(bombId);};
        }
    }

    protected virtual void SetupNextBomb(int bombIndex, bool resetupLevelTime = true)
    {

        if (secondChanceUsed)
            secondChanceUsed = false;


        if (bombIndex >= allBombInfos.Length)
        {
            if (!CompleteLevelCommand.IsFirstWin(CurrentLevel))
            {
                LevelUp();
                return;
            }

            int nextLevel = CurrentLevel;
            while (true)
            {
                nextLevel += 1;
                Level _nextLevel = null;
                BonusLevelsController.BonusLevelProgress progress =
                    BonusLevelsController.GetBonusLevelProgress(nextLevel);
                if (progress != null && !progress.IsCompleted)
                {
                    if (progress.IsConfirmed && progress.SuggestedTool == Tool.Sledgehammer)
                    {
                        _nextLevel = BonusLevelsController.PackBonusLevelsData.levels.First(
                            l => l.type == (int) Level.BonusType.Shredder);
                    }
                    else if (progress.IsConfirmed && progress.SuggestedTool == Tool.Feet)
                    {
                        _nextLevel = BonusLevelsController.PackBonusLevelsData.levels.First(
                            l => l.type == (int) Level.BonusType.Feet);
                    }
                }

                if (_nextLevel == null)
                {
                    if (m_LevelsConfig.segments == null || m_LevelsConfig.segments.Length == 0)
                    {
                        LevelUp();
                        return;
                    }
                    
                    var segment = m_LevelsConfig.segments.First(s => nextLevel >= s.startLevel && nextLevel <= s.endLevel);
                    if(CurrentLevel + 1 > segment.endLevel )
                    {
                        var nextSegment = m_LevelsConfig.segments[m_LevelsConfig.segments.ToList().IndexOf(segment) + 1];
                        nextLevel = UnityEngine.Random.Range(nextSegment.startLevel, nextSegment.endLevel);
                        break;
                    }
                    else
                    {
                        nextLevel = UnityEngine.Random.Range(CurrentLevel + 1, segment.endLevel);
                        break;
                    }
                }
                
                ElevatorLevel elevatorLevel = _nextLevel.GetElevatorLevel();
                if (elevatorLevel != null && elevatorLevel.level == CurrentLevel + 1)
                {
                    nextLevel = CurrentLevel + 1;
                    break;
                }
            }

            PlayerPrefs.SetInt("CurrentLevel", nextLevel);
            PlayerPrefs.SetInt("CurrentBombAmount", 1);
            DataSaver.instance.SaveData();
            SetBombPackage(nextLevel);

            RoomItemPreview.StartLevel(nextLevel);
            
            return;
        }

        if (allInstructionsTogether && currentInstructions != null)
            Destroy(currentInstructions.gameObject);

        currentBomb = allBombInfos[bombIndex].bombInfo;
        
        CurrentBombAsset = allBombInfos[bombIndex].Prefab;

        // A bomb played before, or the scene's bomb when the level's is another, gives way to a fresh one from its prefab, in the same holder.
        GameObject shownBomb = m_CurrentBombObject != null ? m_CurrentBombObject : m_bombsRoot.GetComponentInChildren<BombInfo>().gameObject;
        if (m_CurrentBombObject != null || shownBomb != currentBomb.gameObject)
        {
            Transform holder = shownBomb.transform.parent;
            Destroy(shownBomb);
            holder.localRotation = Quaternion.identity;
            currentBomb = m_DiContainer.InstantiatePrefab(CurrentBombPrefab, holder).GetComponent<BombInfo>();
        }
        m_CurrentBombObject = currentBomb.gameObject;
        m_bombIndex = bombIndex;

#if UNITY_EDITOR
        currentBomb.code += "ED";
#endif

        CurrentBomb = currentBomb;

        //applies bonus time or not
        float time = useBombsExtraTime ? currentBomb.time : currentBomb.time - instance.User.StatsModule.TimeBombs;
        modulesToSolve = instance.User.StatsModule.ModulesInBomb;
        
        m_ModulesToSolve.Clear();
        m_ModulesSolvedHashSet.Clear();

        // The bomb's modules by their type, which the level's modules are picked from.
        m_modulesController.TypeToModuleListMap.Clear();
        // The animation triggers are the bomb's reactions to play, not modules to solve.
        foreach (var bombModule in currentBomb.ModuleSequences.SelectMany(sequence => sequence.Modules).Where(module => !(module is AnimationBy.AnimationBy)))
        {
            if (!m_modulesController.TypeToModuleListMap.ContainsKey(bombModule.ModuleType))
                m_modulesController.TypeToModuleListMap[bombModule.ModuleType] = new List<ModuleClass>();
            m_modulesController.TypeToModuleListMap[bombModule.ModuleType].Add(bombModule);
        }

        var modules = currentBomb.specificModules.Length > 0
            ? Enum.GetValues(typeof(ModuleType)).Cast<ModuleType>().ToArray()
            : Enum.GetValues(typeof(ModuleType)).Cast<ModuleType>().Where(x =>
                IsModuleAvailable(currentBomb.redWires, currentBomb.combineWires, currentBomb.recognizedButtons,
                    currentBomb.chordButtons, x)).ToArray();
        // The level asks no more kinds than its bomb holds.
        modulesToSolve = Mathf.Min(modulesToSolve, modules.Length);


        for (int i = 0; i < modulesToSolve; i++)
        {
            int random = UnityEngine.Random.Range(0, modules.Length);
            while (m_ModulesToSolve.Select(moduleClass => moduleClass.m_ModuleType).Contains(modules[random]))
                random = UnityEngine.Random.Range(0, modules.Length);

            var moduleType = modules[random];

            Debug.Log($"Setup module {moduleType}");
            foreach (var module in m_modulesController.TypeToModuleListMap[moduleType])
            {
                ModuleClass moduleClass = module;
                m_ModulesToSolve.Add(moduleClass);
            }
        }

        SetupInstructions();

        // The bomb's modules report to the level; the clock gets the bomb's time.
        currentBomb.SetupModuleCompletion(OnModuleCompleted, OnBadModuleCompleted, OnNeutralModuleCompleted);
        currentBomb.SetupLevelGoal();
        gameScreen.SetTime(User.UserModel.GetBonusTime(time));
        gameScreen.OnModuleDefused(m_ModulesToSolve.Count);
        if (currentGameState == GameState.Play)
            currentBomb.StartSolveBomb();

        if (tool == Tool.Sledgehammer)
            GiftManager.CompleteLevelGiftType = GiftResource.GiftType.Tool_1;

        if (tool == Tool.Feet)
            GiftManager.CompleteLevelGiftType = GiftResource.GiftType.Tool_2;

        if (!m_isSessionPlayedOnce)
        {
            this.playerOverallProgress++;
        }

        AssetsDatabase.SaveBlockAssets();
    }

    private void ShowLobbyScreen()
    {
        menuScreen.Close();
        
        lobbyScreen.DoOnLobbyShow();
    }
    
    /// <summary>The game screen's instructions list a step for each module to solve afresh and show them, the first selected; the later ones are hidden as the game screen shows.</summary>
    private void SetupInstructions()
    {
        instructionsPanel = gameScreen.GetComponentInChildren<InstructionsPanel>(true);
        instructionsPanel.ClearInstructions();
        foreach (var module in m_ModulesToSolve)
            currentInstructions = instructionsPanel.InstantiateInstruction();
        instructionsPanel.ToggleShowInstructionSteps(m_ModulesToSolve.Count > 0);
        if (m_ModulesToSolve.Count == 0)
            return;
        instructionsPanel.SelectInstruction(0);
    }

    /// <summary>The step of the module solved (the bomb's solved modules count them) is checked and the next selected.</summary>
    private void CheckInstructionStep()
    {
        int step = m_ModulesSolvedHashSet.Count - 1;
        instructionsPanel.ShowInstructionCheckMark(step);
        instructionsPanel.ShowNextInstructionStep(step);
        if (!allInstructionsTogether)
            instructionsPanel.HideNextSteps(step + 1);
    }
    
    private void OnInstructionsButtonClick()
    {
        TutorialManager.ShowMissionsBombScreen();
    }
    

    protected void CompleteCurrentLevel(float delay)
    {
        if (allBombInfos == null)
            return;
        StartCoroutine(ExplosionBombDelay(delay));
    }

    public void OnBadModuleCompleted(ModuleClass moduleObj)
    {
        MakeFeedback(moduleObj, FeedbackType.Negative);
    }

    public void OnNeutralModuleCompleted(ModuleClass moduleObj)
    {
       MakeFeedback(moduleObj, FeedbackType.Neutral);
    }

    public void MakeFeedback(ModuleClass moduleObj, FeedbackType fType = FeedbackType.Positive)
    {
        if (!moduleObj)
            return;
        
        if (moduleObj.feedbackPrefab && !moduleObj.feedbackManager)
        {
            GameObject FeedbackTemp = Instantiate(
                moduleObj.feedbackPrefab,
                moduleObj.transform.position,
                Quaternion.identity
            );

            moduleObj.feedbackManager = FeedbackTemp.GetComponent<FeedbackView>();
        }

        if (!moduleObj.feedbackManager)
            return;

        if (fType == FeedbackType.Positive)
            moduleObj.feedbackManager.ShowPositiveFeedback();

        if (fType == FeedbackType.Negative)
            moduleObj.feedbackManager.ShowNegativeFeedback();
        
        if (fType == FeedbackType.Neutral)
            moduleObj.feedbackManager.ShowNeutralFeedback();
    }

    public void OnModuleCompleted(ModuleClass moduleObj)
    {
        if (!m_ModulesToSolve.Contains(moduleObj))
            return;
        
        Debug.Log($"Solved: {moduleObj.m_ModuleType}, {Time.time}");
        
        if(moduleObj.interactableObject)
            moduleObj.interactableObject.DisableInteractions();
        
        if (!m_ModulesSolvedHashSet.Contains(moduleObj))
            m_ModulesSolvedHashSet.Add(moduleObj);

        m_ModulesToSolve.Remove(moduleObj);
        CheckInstructionStep();

        UIManager.instance.UpdateScreen("Bomb", "");

        gameScreen.OnModuleDefused(m_ModulesToSolve.Count);
        
        if (m_ModulesToSolve.Count == 0)
        {
            if (m_ModulesToSolve.Count == 0)
            {
                BombStatsCalculator.AddBombComplete(CurrentLevel);
                gameScreen.PauseGame();
                
                m_audioManager.ForceMuteMusic();
                CompleteCurrentLevel(TutorialManager.HasCompletedOneBomb ? 2f : 8f);
                m_audioManager.TryPlaySound(victorySound);
                if (ALL_Controller.instance.GetPowerController() != null)
                    ALL_Controller.instance.GetPowerController().PlayCutFX();

                foreach (var button in FindObjectsOfType<GameObject>().Where(g => g.CompareTag("GameButton")))
                {
                    button.GetComponent<Selectable>().interactable = false;
                    
                }
            }
        }
    }

    public ModuleClass GetCurrentModule()
    {
        return FindObjectsOfType<ModuleClass>().First(m =>
            RectTransformUtility.RectangleContainsScreenPoint(m.transform as RectTransform, Input.GetTouch(0).position, Camera.main));
    }

    public void HideToolMessage()
    {
    }
    
    protected void AddNewTool(Tool newTool)
    {
        TutorialManager.OnNewTool(newTool);
        availableTools.Add(newTool);
    }

    private void StartLevel()
    {
#if !UNITY_EDITOR
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            Application.targetFrameRate = 60;
        }
#endif
        
        menuTouch = false;
        CurrentLevelProgression = 0;
        instance.useTools = instance.User.StatsModule.Tools.Available;
        rotationSpeed = instance.User.StatsModule.Speed;
        m_ResultUIScreen.SetupTimerView(BombStatsCalculator.GetDatum(CurrentLevel), instance.User.StatsModule.Timer.Level);
        
        SetupGame(CurrentLevel);

        m_LevelStartSessionCounter = m_AttemptsCounter = 0;

        ReviveCounter = 0;
        ReviveSessionCounter = 0;
        
        AttemptsCounter = PlayerPrefs.GetInt("LevelAttemptCounter", 0);
        AttemptsCounter++;

        m_AttemptsCounter = PlayerPrefs.GetInt("LevelAttemptSessionCounter", 0);
       
        DataSaver.instance.ResetData();
        
        UIManager.OnHudInitialized();
        
        StartGame(CurrentLevel, true);
        
        GiftManager.CheckForRandomGifts();
        
        SetAnalyticsLevelAndCoins();
        LocationCommands.LogEvent(EventHelper.startLevel, CurrentLevel.ToString());
        PluginManager.Call(PluginMethodName.ScoreLifetimeEvent, EventHelper.startLevel, CurrentLevel.ToString());
        
        instance.User.ProfileModule.CurrentLevelStartData.LastLevel =
            instance.User.ProfileModule.CurrentLevelStartData.CurrentLevel;
        instance.User.ProfileModule.CurrentLevelStartData.CurrentLevel = CurrentLevel;
        
        instance.SaveUserCommand.Execute();
        
        //if is bonus level
        m_CoinsPanelView.UpdateUIForBonusLevels(BonusLevelsController.BonusLevelProgresses.Any(p => p.Level == CurrentLevel));
        
        TutorialManager.OnBombLevelStarts(currentBomb);
    }
    private void ShowReadyWindow()
    {
        currentGameState = GameState.Ready;
        gameScreen.PauseGame();
        
        UIManager.instance.CloseReadyWindowButtonsImmediately();

        m_audioManager.TryPlaySound("readyGo");
        UIManager.instance.ShowReadyWindow();
        
        MouseUpdate();
    }
    
    private void SetTipText(string newTip)
    {
        tipsText.text = newTip;
    }
    
    public void Vibrate(long miliseconds)
    {
        if (TutorialManager.IsTutorialFinished)
            PluginManager.Call(PluginMethodName.Vibrate, miliseconds);
    }
    
    public void InteractionShake() {
        Vibrate(10);
    }
    private void TimeOverShake()
    {
        Vibrate(30);
    }
    private void FailedStepShake()
    {
        Vibrate(30);
    }
    
    private IEnumerator ShakeCamera(float intensity, float duration)
    {
        var originPos = Camera.main.transform.position;
        
        var elapsed = 0.0f;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;           

            var x = Random.Range(-intensity, intensity) * 5;
            var y = Random.Range(-intensity, intensity) * 5;

            Camera.main.transform.position = new Vector3(originPos.x + x, originPos.y + y, originPos.z);
            
            yield return null;
        }
        
            
        Camera.main.transform.position = originPos;
    }
    
    public bool IsAllLevelsCompleted()
    {
        return false;
    }
    
    protected virtual void SetBombPackage(int levelId)
    {
        BombsLevelConfigAddressable currentConfig = BombsLevelConfigAddressable;

        if (currentConfig == null)
        {
            Debug.LogError($"No defined preset for {++levelId}");
            return;
        }
        
        if (currentConfig.ForceStandartLevel)
        {
            currentConfig = AssetsDatabase.GetAsset<BombLevelsConfigPresetController>("SettingsPresetConfig").DefaultConfig;
        }

        useBombsExtraTime = currentConfig.UseBombsExtraTime;
        allBombInfos = currentConfig.allBombsInfo.Where(b =>
            !m_gameConfig.UnsafeBombsIds.Contains(b.bombInfo.code.ToLower()) && !b.IsDummpy).ToArray();
        // Each level plays its own bomb of the package.
        allBombInfos = new[] { allBombInfos[GetCorrectedBombId(levelId)] };

        try
        {
            int bombsAmount = currentBombAmount;
            
            if (CutterCommand.IsFirstLevel(CurrentLevel))
                bombsAmount = cutterRewardLevel;

            if (ScrewdriverCommand.IsFirstLevel(CurrentLevel))
                bombsAmount = screwdriverRewardLevel;

            var bombInfos = allBombInfos;
            
            if (bombsAmount != bombInfos.Length)
            {
                var list = new List<BombsLevelConfigAddressable.BombInfo>();

                foreach (var b in bombInfos.Take(bombsAmount))
                {
                    list.Add(b);
                }

                for (int i = 0; i < bombsAmount - bombInfos.Length; i++)
                {
                    list.Add(bombInfos.Last());
                }

                allBombInfos = list.ToArray();
            }

            Debug.Log($"Setting up {bombsAmount} bombs for level #{CurrentLevel + 1}");
        }
        catch (Exception e)
        {
            e.ToString();
            throw;
        }

        User.StatsModule.ModulesInBomb = currentConfig.modules;
        User.StatsModule.TimeBombs = currentConfig.timeBombs;

        AssetsDatabase.SaveBlockAssets();
    }
    
    /// <summary>The level's bomb in the package; past the last bomb the levels go round them again.</summary>
    int GetCorrectedBombId(int levelId)
    {
        int bombIndex = (levelId - 1) % allBombInfos.Length;

        return bombIndex;
    }
    
    protected GameObject[] RandomizeBombOrder(GameObject[] currentBombsArray)
    {
        var currentBombsArrayWithNonUnique = currentBombsArray.ToList();

        GameObject[] currentBombsArrayWithKeepPrimaryPosition = new GameObject[currentBombsArray.Length];

        for (int i = 0; i < currentBombsArray.Length; i++)
        {
            
            int random = Random.Range(i, currentBombsArray.Length);

            
            if (TutorialManager.IsTutorialLevel)
            {
                if (!currentBombsArray[random].name.EndsWith("red") &&
                    !currentBombsArray[random].name.EndsWith("blue"))
                    continue;
            }
            
            currentBombsArrayWithKeepPrimaryPosition[currentBombsArrayWithKeepPrimaryPosition.ToList()
                .FindIndex(g => g == null)] = currentBombsArray[random];
            
            var swappedBomb = currentBombsArray[random];
            currentBombsArray[random] = currentBombsArray[i];
            currentBombsArray[i] = swappedBomb;
        }

        return currentBombsArrayWithKeepPrimaryPosition;
    }

    /// <summary>
    /// A drag with the finger turns the bomb about the screen's axes; taps reach the modules through
    /// their own touch handling.
    /// </summary>
    protected void MouseUpdate()
    {
        if (currentBomb == null || !currentBomb.mouseRotation)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            mouseReferencePosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0) && currentBomb.CanRotate())
        {
            Vector3 offset = Input.mousePosition - mouseReferencePosition;
            mouseReferencePosition = Input.mousePosition;
            Transform holder = currentBomb.transform.parent;
            holder.Rotate(Vector3.up, -offset.x * mouseRotationSensitivity, Space.World);
            holder.Rotate(Vector3.right, offset.y * mouseRotationSensitivity, Space.World);
        }
    }

    private bool MouseClicked()
    {
        return false;
    }

    protected void TouchUpdate()
    {
        if (_lastInstrumentInteractionFrame == Time.frameCount)
        {
    #if UNITY_EDITOR
            Debug.Log("Skip tap from _lastInstrumentInteractionFrame == Time.frameCount");
    #endif
        }
        else
        {
            MouseUpdate();
        }
    }
    
    private void SlideRotate()
    {
        var touch = Input.GetTouch(_touchBeginId);
        
        switch (touch.phase)
        {
            case TouchPhase.Began:
                Debug.Log("TouchPhase.Began");
             
                if (!IsScreenPointInScreenSpaceOverlay(touch.position))
                    return;
                
                if (TutorialManager.IsTutorialLevel)
                {
                    if(TutorialManager.CanPlayTutorial(TutorialManager.GetLatest(), BombTutorialManager.TutorialType.Swipe))
                    {
                        TutorialManager.TryOccurOneOnce(TutorialManager.HasCompletedTutorialSwipe,
                            BombTutorialManager.TutorialType.Swipe);
                    }
                    else
                    {
                        return;
                    }
                }
                
                slideStart = touch.position;
                break;

            case TouchPhase.Canceled:
            case TouchPhase.Stationary:
                break;

            case TouchPhase.Ended:
                Debug.Log("TouchPhase.Ended");
                if (!gameplayTouchStarted)
                    return;

                ApplySwipeRotation();

                break;
            case TouchPhase.Moved when currentBomb.mouseRotation:
                Debug.Log("TouchPhase.Moved");
                currentBomb.transform.parent.rotation =
                    Quaternion.Euler(
                        currentBomb.transform.parent.rotation.eulerAngles.x,
                        currentBomb.transform.parent.rotation.eulerAngles.y,
                        slideStart.ReverseDirection(touch.position) * (rotationSpeed * Time.deltaTime));
                break;
        }
    }
    
    private void SwipeRotateBomb()
    {
        var touch = Input.GetTouch(0);

        switch (touch.phase)
        {
            case TouchPhase.Began:

    #if UNITY_EDITOR
                Debug.Log("Swipe begin");
    #endif


                if (IsSomeTouchOverGameObject())
                    gameplayTouchStarted = false;
                else
                    gameplayTouchStarted = true;

                touchStartPosition = touch.position;
                break;

            case TouchPhase.Ended:

    #if UNITY_EDITOR
                Debug.Log("Swipe end");
    #endif

                if (!gameplayTouchStarted)
                    return;

                CalculateAngle();

                if (Vector2.Distance(touch.position, touchStartPosition) < minSwipeDistance)
                    return;

                ApplySwipeRotation();

                break;
        }
    }
    
    private void CalculateAngle()
    {
        // Calculates the angle that the user swiped their finger
        touchEndPosition = Input.mousePosition;

        float y = touchEndPosition.y - touchStartPosition.y;
        float x = touchEndPosition.x - touchStartPosition.x;

        // Calculate the swipe angle
        swipeAngle = Mathf.Rad2Deg * Mathf.Atan2(y, x);
        if (swipeAngle < 0)
            swipeAngle = 360 + swipeAngle;
        swipeAngle = 360 - swipeAngle;
    }

    private void ApplySwipeRotation()
    {
        if (!currentBomb.mouseRotation)
        {
            bool swipe = false;

            switch (currentBomb.requiredSwipe)
            {
                case 0: // Swipe Right
                {
                    if (swipeAngle >= 320f || swipeAngle <= 40f)
                        swipe = true;
                    break;
                }
                case 1: // Swipe Left
                {
                    if (swipeAngle >= 140f && swipeAngle <= 220f)
                        swipe = true;
                    break;
                }
                case 2: // Swipe Up
                {
                    if (swipeAngle >= 230f && swipeAngle <= 290f)
                        swipe = true;
                    break;
                }
                case 3: // Swipe Down
                {
                    if (swipeAngle >= 50f && swipeAngle <= 130f)
                        swipe = true;
                    break;
                }
            }

            if (swipe)
            {
    #if UNITY_EDITOR
                Debug.Log("percepi swipe");
    #endif

                StartCoroutine(
                    SwipeRotate(
                        invertedRotation ? Vector3.forward * rotationSensitivity : Vector3.back * rotationSensitivity
                    )
                );

            }
            else
            {
    #if UNITY_EDITOR
                Debug.Log("Nao percepi swipe na direcao certa. Tente outra vez.");
    #endif
            }
        }
        else
        {
            CalculateAngle();

            StartCoroutine(SwipeRotate(new Vector3(0, 0, swipeAngle)));
        }
    }
    
    IEnumerator SwipeRotate(Vector3 rotationAmount)
    {
        Quaternion targetBombRotation = currentBomb.transform.rotation * Quaternion.Euler(rotationAmount);
        while (Quaternion.Angle(currentBomb.transform.rotation, targetBombRotation) > 3f)
        {
            currentBomb.transform.parent.rotation = Quaternion.Lerp(currentBomb.transform.rotation,
                targetBombRotation, rotationSpeed * Time.deltaTime);
            yield return null;
        }
    }

    protected virtual void SetLobbyState(bool toWorkshop = false, bool firstCall = false)
    {
        currentGameState = GameState.Lobby;
        CamerasEnable(false);
        TryShowInterstitial("empty");

        ShowLobbyUI(!firstCall);
    }

    private void OnPlayButtonClickedMenu()
    {
        SetGameState(true, false);
    }


    private void ShowLobbyUI(bool isAnimate)
    {
        SetupInstructions();
        lobbyScreen.SetData();
        lobbyScreen.Open(isAnimate);

        ShowRateUsDisplayCounter.ShowDisplayMenu();
    }

    private void HideLobbyUI(bool isAnimate)
    {
        lobbyScreen.Close(isAnimate);
    }

    private void ShowGameUI(bool isAnimate, bool selectTimer)
    {
        AssetsDatabase.SaveBlockAssets();

        menuScreen.SelectionPanelClosed((result) =>
        {
            if (selectTimer)
                return;
            
        });

        gameScreen.SetScreen(isAnimate);
        // The steps label themselves as the game screen shows them; only then are the later ones hidden.
        if (!allInstructionsTogether)
            instructionsPanel.HideNextSteps(0);
        ShowReadyWindow();
    }

    private void HideGameUI(bool isAnimate)
    {
        gameScreen.Close(isAnimate);
    }

    private void OnClickShop()
    {
        SetParamsForShopCamera();
        BlinkForShowPanels();
    }
    
    protected virtual void SetGameState(bool isAnimate, bool selectTimer)
    {
        UIManager.instance.menuTimerContainerPanelAnimation.CloseGameMenu();
        UIManager.instance.menuWorkshopPanelContainerPanel.ReverseAnimationWorkshopPanel(0.8f);
        currentGameState = GameState.Transition;
        CamerasEnable(true);
        ShowGameUI(isAnimate, selectTimer);
        HideLobbyUI(!selectTimer);
        UIManager.instance.workshopSpecialistPanel.Hide();
    }
    
    
    
    protected void ReadyWindowUpdate()
    {
#if UNITY_EDITOR || UNITY_STANDALONE_WIN
        if (Input.GetKeyDown(KeyCode.Space))
#else
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
#endif
        {
            currentGameState = GameState.Play;
            gameScreen.WaitAndStartGame();
            UIManager.instance.CloseReadyWindowButtonsImmediately();
            currentBomb.StartSolveBomb();
        }
    }

    protected void OnToReplayButtonClicked()
    {
        if (menuTouch)
            return;
        
        this.menuTouch = true;
        
        m_ResultUIScreen.Close(true, () => { m_ResultUIScreen.OnPlayAgainButtonClick(); });
        StartLevel();
    }

    protected void OnToMenuButtonClicked()
    {
        if (menuTouch)
            return;
        
        this.menuTouch = true;
        
        m_ResultUIScreen.Close(true, () =>
        {
            m_ResultUIScreen.OnHomeButtonClick();
            
        });

        // After a win the menu offers the next level, after a loss the same one.
        if (currentGameState == GameState.Reward)
            GoToMenu(false);
        else
            RestartGame();
    }
    
    private bool CheckConfirmedBonusLevel()
    {
        return false;
    }

    protected void GoToMenu(bool toWorkshop)
    {
        Debug.Log($"GoToMenu {toWorkshop}");
        
        if(IsCanGoToWorkShop())
            SetParamsForStartCamera();
        
        User.StatsModule.Stars.Update(CurrentLevel);

        var progress = BonusLevelsController.GetBonusLevelProgress(CurrentLevel);

        if (progress != null)
            progress.IsCompleted = true;

        bool isCompleted = RoomItemPreview.IsCompleted;
        var gifts = GetBombGifts();

        if (BonusLevelsController.ShouldUnlockLootbox(CurrentLevel) && CurrentLevel > 1)
        {
            isCompleted = true;

            // gifts to show
            gifts = new GiftConfig[1]
            {
                new LevelGiftConfig { type = GiftResource.GiftType.Lootbox }
            };
        }

        if (tool == Tool.Sledgehammer)
        {
            isCompleted = true;

            gifts = new GiftConfig[1]
            {
                new LevelGiftConfig { type = GiftResource.GiftType.Tool_1 }
            };
        }

        if (tool == Tool.Feet)
        {
            isCompleted = true;

            gifts = new GiftConfig[1]
            {
                new LevelGiftConfig { type = GiftResource.GiftType.Tool_2 }
            };
        }

        if (RoomItemPreview.IsCompleted != isCompleted)
            Debug.LogError($"RoomItemPreview.IsCompleted != isCompleted {RoomItemPreview.IsCompleted} != {isCompleted}");

        if (isCompleted && CurrentLevel > 1)
        {
            CreateWorkshopView();

            GiftRewardConfig giftReward = CloudResourcesController.instance.CloudConfigResource
                .GetGiftReward(GiftResource.GiftType.Tool_1);
            float showDelay = 2f;
            if (giftReward != null)
            {
                showDelay = giftReward.appearingDelay;
                Debug.Log($"{nameof(CloudResourcesController)}: appearingDelay = {showDelay}");
            }

            if (gifts.Any(g => g.type == GiftResource.GiftType.Tool_2))
            {
                showDelay += 5;
            }

            StartCoroutine(ShowMenuCoroutine(showDelay, toWorkshop));
        }
        else
        {
            TryShowInterstitial("empty");

            StartNextBomb(allBombInfos.Length);
        }
    }

    protected void OnMultiplierAdClicked()
    {
        m_ResultUIScreen.Close(true);
        GiveProfit();
        GoToMenu(false);
    }

    /// <summary>The level's coins are given, multiplied unless the multiplier was turned down, and saved.</summary>
    private void GiveProfit()
    {
        m_ResultProfitSoftMoney = m_ProfitSoftMoney * m_ProfitMultiplier;
        MarketingAddMoney(m_ResultProfitSoftMoney);
        RaldetraAdsAnalytics.Instance.Coins = User.GetItem<Model.Item.Currency.CoinsCurrency>()?.Value ?? 0;
    }

    /// <summary>The marketing panel's game controls (MarketingDevUI): the level played next, coins, the game's UI, a chroma-key background and the ads.</summary>
    public int MarketingGetSelectedLevel() => m_MarketingLevel;

    public int MarketingGetCurrentLevel() => CurrentLevel;

    public void MarketingSelectLevel(int level)
    {
        m_MarketingLevel = level;
        PlayerPrefs.SetInt("CurrentLevel", level);
    }

    public bool MarketingGetActiveUI() => gameScreen.mainGameWindow.activeSelf;

    public void MarketingSetActiveUI(bool active) => UIManager.instance.ToggleInGameUI(active, null);

    public bool MarketingIsChromakey() => m_mainBackground.color == Color.green;

    public void MarketingSetIsChromakey(bool isChromakey) => m_mainBackground.color = isChromakey ? Color.green : Color.white;

    public bool MarketingIsSkipAD() => AdManager.IsSkipAd;

    public void MarketingSetIsSkipAD(bool isSkipAD) => AdManager.IsSkipAd = isSkipAD;

    public void ReloadGame() => RestartGame();

    public void MarketingAddMoney(double softMoneyCount)
    {
        User.AddItem(new Model.Item.Currency.CoinsCurrency { Value = softMoneyCount });
        SaveUserCommand.Execute();
    }
    
    /// <summary>The bonus level's tool is taken: the level is confirmed and its offer answered, and saved.</summary>
    protected void OnClaimToolByAdClicked(BonusLevelsController.BonusLevelProgress toolProgress)
    {
        User.UserModel.ConfirmedBonusLevels.Add(toolProgress.Level);
        User.UserModel.PostLevelRewardsCompletedLevels.Add(toolProgress.Level);
        SaveUserCommand.Execute();
    }
    
    /// <summary>The bonus level's tool is turned down: its offer is answered, and saved.</summary>
    protected void OnDismissToolClicked(BonusLevelsController.BonusLevelProgress toolProgress)
    {
        User.UserModel.PostLevelRewardsCompletedLevels.Add(toolProgress.Level);
        SaveUserCommand.Execute();
    }
    
    private void ReSubscribeToButton()
    {
        StopAllCoroutines();
    }

    /// <summary>The multiplier's ad is turned down: the coins are paid once; the result's offers go on.</summary>
    protected void OnMultiplierAdNoThanksClicked()
    {
        m_ProfitMultiplier = 1;
    }

    IEnumerator ShowMenuCoroutine(float delay, bool goToWorkshop = false)
    {
        yield return new WaitForSeconds(delay);

        m_audioManager.TryChangeMusic(ingameMusic);

        var progress = BonusLevelsController.GetBonusLevelProgress(CurrentLevel);

        StartNextBomb(currentBombAmount - 1);
    }
    
    IEnumerator ShowNextBombCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        var progress = BonusLevelsController.GetBonusLevelProgress(CurrentLevel);
        
        StartNextBomb(currentBombAmount - 1);
    }
    
        
    protected virtual void OnEnable()
    {
        ModuleClass.onShow += OnModuleShow;
    }

    protected virtual void OnDisable()
    {
        _disposables.Clear();
    }

    
    private void OnModuleShow(ModuleInstance module)
    {
        if (TutorialManager.IsTutorialLevel && TutorialManager.CurrentTutorialType == 0)
        {
            Timer.Schedule(this, 0f, () =>
            {
                Debug.Log("BombTutorial M");
            });
        }
    }

    private void OnWorkshopViewStartHideAnim()
    {
        
    }
    
    private Vector3 GetTargetScale()
    {
        return m_targetShopBombSize.bounds.size;
    }
    
    private void OnDrawGizmosSelected()
    {
        if (CurrentBomb == null || !CurrentBomb.gameObject.activeInHierarchy)
            return;
        
        Gizmos.color = Color.red;
        
        if(m_targetShopBombSize)
            Gizmos.DrawSphere(m_targetShopBombSize.transform.position, 3);
        
        Gizmos.color = Color.blue;

        Gizmos.DrawSphere(CurrentBomb.transform.position, CurrentBomb.GetComponent<Collider>().bounds.size.z * 0.55f);
    }

    public WorkshopView GetWorkshopView()
    {
        return m_workshopView;
    }
        
    async void ScaleBombByCamera(Vector3 fromScale, Vector3 toScale, WorkshopView workshopView)
    {
        CinemachineBrain cam = workshopView.CameraStartHide.brain;

        if (!cam)
            Debug.LogWarning($"No {nameof(Camera)}");

        while (cam.IsBlending || cam.ActiveVirtualCamera != workshopView.CameraHideAfterScaleBomb.virtualCamera)
        {
            await Task.Yield();
        }
        
        ApplyScaleToBomb(toScale);
        gameScreen.DoOnMenuOpen();
        
        SetupInstructions();
    }

    private void ApplyScaleToBomb(Vector3 targScale)
    {
        void HideChildren(Transform transform, bool show)
        {
            if (transform.gameObject.name.Contains("rigidbody"))
                return;

            if (transform.gameObject.layer == LayerMask.NameToLayer("Highlight"))
                return;

            for (var i = 0; i < transform.childCount; i++)
            {
                HideChildren(transform.GetChild(i),
                    show && transform.gameObject.activeInHierarchy);
            }

            transform.gameObject.SetActive(show);
        }

        var workshopViewRenderer = m_targetShopBombSize;

        StopCurBombRigidbody();

        HideChildren(CurrentBomb.transform, false);

        CurrentBomb.transform.parent.SetParent(BombsRoot.transform, false);
        CurrentBomb.transform.parent.localPosition = Vector3.zero;
        CurrentBomb.transform.parent.localRotation = Quaternion.identity;

        GameObject boxInstance =
            Instantiate(CurrentBomb.originalBox, CurrentBomb.transform, false);

        boxInstance.name = "Box"; 
        
        boxInstance.transform.localPosition = Vector3.zero;
        boxInstance.transform.localRotation = Quaternion.identity;
        boxInstance.layer = LayerMask.NameToLayer("Default");
        boxInstance.SetActive(true);
        
        if (boxInstance.GetComponentInChildren<Renderer>())
            boxInstance.GetComponentInChildren<Renderer>().enabled = true;
        
        Vector3 originBombScale = boxInstance.transform.localScale;
        
        boxInstance.transform.DOScale(
                targScale,
                1.8f)
            .OnStart(() =>
            {
            })
            .OnComplete(() =>
            {
                HideChildren(workshopViewRenderer.transform, false);

                CurrentBomb.transform.localPosition = m_targetShopBombSize.transform.position;

                boxInstance.transform.localScale = originBombScale;

                void ShowBombContent()
                {
                    HideChildren(CurrentBomb.transform, true);

                    boxInstance.transform.SetParent(CurrentBomb.transform, true);

                    StartCurBombRigidbody();
                }

                if (m_workshopView != null)
                {
                    m_workshopView.FadeOut(0.8f, ShowBombContent);
                }
                else
                {
                    ShowBombContent();
                }
            });
    }

    private IEnumerator HideGameOverObjectCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);

        gameOverObject.SetActive(false);
    }

    private IEnumerator ExplosionBombDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        CurrentBomb.transform.parent.GetComponent<ExplosionController>()?.ExplosionBomb();

        // The bomb is defused: the level's next bomb, or the level's end.
        if (m_bombIndex + 1 < allBombInfos.Length)
            SetupNextBomb(m_bombIndex + 1);
        else
            EndCurrentLevel();
    }

    public void UseSecondChance(float extraTime)
    {
        secondChanceUsed = true;
        
        UIManager.instance.AddTimeInGame(extraTime);
    }
    
    public void SkipCurrentLevel(float delay)
    {
        IsLevelSkipped = true;
        
        SetupNextBomb(allBombInfos.Length, false);
        
        UIManager.instance.ToggleInGameUI(false, () =>
        {
            gameScreen.SkipEvent(delay);
        });
    }
    
    public void RefuseSecondChance()
    {
        GameOver();
    }

    protected virtual void EndCurrentLevel()
    {
        IsLevelSkipped = false;
        

        DataSaver.savedModules = new List<bool>() { false, false, false, false, false, false, false, false, false, false, false };

        CompleteLevel();
        IncreasePlayerOverallProgress();
        SaveData();

        UIManager.instance.UpdateWorkshop(TutorialManager.Level, playerOverallProgress);

        UIManager.instance.menu.StartUITutorial();

        LocationCommands.LogEvent(EventHelper.endLevel, CurrentLevel.ToString());
        PluginManager.Call(PluginMethodName.ScoreLifetimeEvent, EventHelper.endLevel, CurrentLevel.ToString());

        currentGameState = GameState.Reward;
        m_audioManager.ForceMuteMusic();

        // update profile levelStart bank
        instance.User.ProfileModule.DailyBank.AddLevelStart();
        instance.User.ProfileModule.SpecialsBank.AddLevelStart();
        
        gameScreen.PauseGame();
        
        gameScreen.Close(false);

        var value = Mathf.Clamp(allBombInfos.Length - currentBombAmount + 1, 1, allBombInfos.Length);
        
        BonusLevelsController.TryDoubleTool();

        BonusLevelsController.TryAssignTool(CurrentLevel + 1);

        CurrentLevelProgression = CompleteLevelBombCount();
            
        TryResetTimeForFirstLevel();
        
        MenuScreen.MenuStatus menuStatus = MenuScreen.MenuStatus.Bus;

        if (allBombInfos.Length > 0)
        {
            if (IsGiveFreeGift(CurrentLevel + 1))
            {
                menuStatus = MenuScreen.MenuStatus.Chest;
            }
            else
            {
                menuStatus = value == allBombInfos.Length ? MenuScreen.MenuStatus.Lootbox : MenuScreen.MenuStatus.Plain;
            }
        }
        
        menuScreen.menuStatus = menuStatus;

        m_ProfitSoftMoney = m_LevelSoftMoneyProfit.GetProfit(CurrentLevel);
        m_ProfitMultiplier = m_LevelMultipliers.GetMultiplier(m_ProfitMultiplierTryIndex++);
        m_ResultUIScreen.Setup(CurrentLevel, true, m_ProfitSoftMoney, m_ProfitMultiplier, false, true, GetBombGifts() ?? new GiftConfig[0]);
        m_ResultUIScreen.Open(true);

        PluginManager.Call(PluginMethodName.CompleteLevel, CurrentLevel);
        PluginManager.Call(PluginMethodName.ScoreLifetimeEvent, EventHelper.completeLevel, CurrentLevel.ToString());
        
        MakeFeedback(null);
        
        BonusLevelsController.OnLevelCompleted();
    }
    
    protected bool IsCanGoToWorkShop()
    {
        return CauldronCommand.IsCauldron(CurrentLevel);
    }
    
    public bool IsCanShowBonusTimeRv()
    {
        return false;
    }

    protected virtual void AnimateBombRemoval()
    { 
        ExplodeBomb();
    }

    private void ExplodeBomb()
    {
        CurrentBomb.transform.parent.GetComponent<ExplosionController>()?.ExplosionBomb();
    }

    protected virtual void LevelUp()
    {
        //Show FullScreen Ad
        TryShowInterstitial("empty");
        
        PlayerPrefs.SetInt("CurrentLevel", CurrentLevel + 1);
        PlayerPrefs.SetInt("CurrentBombAmount", 1);

        AwardLevelGift();
        UIManager.instance.ResetCurrentWindowsGifts();
        RestartGame(false);
    }

    protected void AwardLevelGift()
    { 
        var gifts = GetBombGifts();

        if (gifts == null || gifts.Length == 0)
        {
            Debug.Log($"AwardLevelGift 0");
            return;
        }

        var currentLevel = CurrentLevel;

#if UNITY_EDITOR
        SimulateAllGiftsReceiving(gifts);
#else
        SimulateAllGiftsReceiving(gifts);
#endif
        
    }

    protected GiftConfig[] GetBombGifts()
    {
        GiftResource.GiftType giftType;

        if (tool == Tool.Sledgehammer)
            giftType = GiftResource.GiftType.Tool_1;
        else if (tool == Tool.Feet)
            giftType = GiftResource.GiftType.Tool_2;
        else
            return null;

        return m_gameConfig.AwardConfig.Where(config => config.level == CurrentLevel).Select(config => new LevelGiftConfig()
        {
            level = config.level,
            type = giftType,
            view = config.view,
        }).ToArray();
    }

    protected virtual void IncreasePlayerOverallProgress()
    {
        playerOverallProgress++;
    }

    /// <summary>The level is won: its win counts and the attempts it took are kept; the next level starts its own count.</summary>
    protected virtual void CompleteLevel()
    {
        CompleteLevelCommand.Execute(CurrentLevel);
        UAEventsController.Instance.LevelCompleted(CurrentLevel);
        PlayerPrefs.SetInt("LevelAttemptSessionCounter", AttemptsCounter);
        AttemptsCounter = 0;
    }

    private void TryShowInterstitial(string placement)
    {
#if UNITY_EDITOR
        InterstitialController.InterstitialPlacement = placement;
        return;
#endif
        if (TutorialManager.IsTutorialLevel)
        {
            Debug.Log("BombTutorial Sequence - NO INTERSTITIAL - PRIORITY FOR FIRST LEVEL!");
            return;
        }

        if(!ShowAdsController.CanShowAd)
            return;

        InterstitialController.Show(placement);
    }
    
    public void GameOver()
    {
        TryShowInterstitial("empty");
        
        UIManager.menuStatus = UIManager.MenuStatus.Restart;

        gameOverObject.SetActive(true);

        rankBarUI.GetComponent<ProgressBarController>().ResetValues();
        currentLevel = CurrentLevel;

        if (tool == Tool.Feet)
        {
            m_ResultUIScreen.ForceSetViewUsed("feet");
        }

        m_ResultUIScreen.Setup(CurrentLevel, false, 0, 1, false, false, new GiftConfig[0]);
        m_ResultUIScreen.Open(true, !IsBonusLevel(), true);
    }

    /// <summary>The level is packed again and the menu offers it.</summary>
    protected virtual void RestartGame(bool toWorkshop = false)
    {
        gameScreen.Close(false);
        SetBombPackage(CurrentLevel);
        RoomItemPreview.StartLevel(CurrentLevel);
    }
    
    public void ChangeBombCameraView(float view, float time)
    {
        StopChangeCameraViewCoroutine();
        var start = bombCamera.fieldOfView;
        m_changeCameraViewCoroutine = StartCoroutine(ChangeCameraViewCoroutine(start, view, time));
    }

    private IEnumerator ChangeCameraViewCoroutine(float start, float end, float time)
    {
        var pass = 0f;
        while (true)
        {
            var value = (end - start) * pass / time + start;
            bombCamera.fieldOfView = value;
            if (end > start && value >= end || end < start && value <= end) 
            {
                bombCamera.fieldOfView = end;
                yield break;
            }
            yield return null;
            pass += Time.deltaTime;
        }
    }
    
    void StopChangeCameraViewCoroutine() {
        if(m_changeCameraViewCoroutine != null)
            StopCoroutine(m_changeCameraViewCoroutine);
    }

    protected virtual void SaveData()
    {
        DataSaver.instance.playerOverallProgress = playerOverallProgress;
        DataSaver.instance.SaveData();
        SaveUserCommand.Execute();
    }
    
    public static int GetSavedPlayerOverallProgress()
    {
        int playerOverallProgress = DataSaver.instance.playerOverallProgress;

        return playerOverallProgress;
    }
    
    protected virtual void LoadData()
    {
        playerOverallProgress = DataSaver.instance.playerOverallProgress;
    }    
    
    private void CheckLoadedPlayerBonuses()
    {
    }
    
    public void ResetData()
    {
        DataSaver.instance.SaveData();
    }

    public virtual void ReturnToLevelSelection()
    {
        
    }

    private void SetBombCameraSettings(Vector3 position, float fieldOfView)
    {
        bombCameraPosition = position;
        bombCameraFieldOfView = fieldOfView;
    }

    public void TryStopInteract(ModuleClass moduleClass, GameObject interactObject, bool force = false)
    {
        if (!force && m_blinkEnable != null && m_blinkEnable.m_BlinkCoroutine == null)
            return;

        if(InstrumentsConfig == null)
            return;
        if(force)
        {
            InstrumentsConfig.CurrentModule = null;
            InstrumentsConfig.InteractObject = null;
        }
        
        CamerasEnable(true);
        
        currentBomb.gameObject.SetActive(true);
        moduleClass.InstrumentMode = false;
        
        Debug.Log("TryStopInteract " + InstrumentsConfig.CurrentModule?.SpecificModule + ", Time: " + Time.time);
        
        if (m_blinkEnable != null) 
        {
            m_blinkEnable.StopBlink();
            m_blinkEnable = null;
        }
    }
    
    public bool TryStartInteract(ModuleClass moduleClass, GameObject interactObject)
    {
        currentBomb.gameObject.SetActive(false);
        moduleClass.InstrumentMode = true;
        return true;
    }
    
    public void ResetRotationByInstrumentUsing() =>
        _lastInstrumentInteractionFrame = Time.frameCount;
    
    public ModuleInstruments.ToolProgress GetSolderingIronProgress(int completedLevel)
    {
        var solderingIronProgress = InstrumentsConfig.CompletedToolLevels.FirstOrDefault(progress => progress.LevelAvailable == completedLevel);

        return solderingIronProgress;
    }
    
    public BonusLevelsController.BonusLevelProgress GetBonusLevelProgress(int completedLevel)
    {
        return BonusLevelsController.GetBonusLevelProgress(completedLevel);
    }
    public void AddSolderingItem(int completedLevel)
    {
        var bonusProgress = GetBonusLevelProgress(completedLevel);
        var progress = bonusProgress != null && bonusProgress.IsConfirmed && bonusProgress.SuggestedTool == Tool.Screwdriver;

        var p = InstrumentsConfig.AddSolderingIronLevel(completedLevel);
        if (p != null)
        {
            return;
        }
        
        var gifts = new [] {new GiftViewConfig() { giftName = ToolIds.CloseSolderingIronCtBonus }};
        DebugLogger.Log($"SolderingIronReward: Fail to add soldering iron, roll back, gifts:{string.Join(",",gifts.Select(v => v.giftName))}");
        BonusLevelsController.RollBackSolderingIronReward(gifts);

        if (progress)
        {
            BonusLevelsController.CompleteCurrentMarker();
        }
        
        if (GiftManager.BonusLevelWithRewardSolderingIron == completedLevel)
            BonusLevelsController.OccurCompletedToolLevelPlaying();
    }

    private int GetGiftLevelsBetweenLevel(int fromLevel, int toLevel)
    {
        var result = m_gameConfig.AwardConfig.Where(
            gift => 
                gift.triggerType == (int) GiftTriggerType.Level &&
                (gift.level > fromLevel || gift.level == fromLevel && gift.isInBetween == 1) &&
                (gift.level <= toLevel)
        ).ToArray();

        foreach (var gift in result)
        {
            if(gift.type == (int)GiftResource.GiftType.Tool_2)
                BonusLevelsController.RebaseSolderingLevelForward();
        }
        
        return result.Length;
    }
    
    public float GetSpeed(ModuleType moduleType)
    {
        if (moduleType == ModuleType.ChambersTrap)
            return rotationSpeed / (3.1f * 6f);

        return rotationSpeed / 6f;
    }

    public bool NeedWaitLoadingScreen()
    {
        return false;
    }

    public int GetLevelNumber()
    {
        return CurrentLevel;
    }

    public bool IsBonusLevel()
    {
        return BonusLevelsController.IsBonusLevelNumber(CurrentLevel) ||
                CurrentLevel + 1 == BonusLevelsController.NextGiftLevel;
    }
    
    public bool HasAnyNextBonusLevel()
    {
        return CloudResourcesController.instance.CloudConfigResource.LootboxSegmentLevels.Contains(CurrentLevel + 1) ||
                CurrentLevel == 0;
    }

    private bool IsScreenPointInScreenSpaceOverlay(Vector2 point)
    {
        return point.x >= 0f && point.y >= 0f && point.x <= Screen.width && point.y <= Screen.height;
    }

    /// <summary>A level start counts in the session.</summary>
    private void UpdateSessionAndCurrentInfo()
    {
        m_LevelStartSessionCounter = LevelStartSessionCounter;
        LevelStartSessionCounter++;
    }

    /// <summary>The workshop's view, which the bomb scales into.</summary>
    private void CreateWorkshopView()
    {
        m_workshopView = FindObjectOfType<WorkshopView>();
    }

    private void SetParamsForShopCamera()
    {
        m_curBombOrigScale = CurrentBomb.transform.localScale;
        m_targBombShopScale = GetTargetScale();
        m_isShopShowed = true;
    }

    private void BlinkForShowPanels()
    {
        m_blinkEnable = bombCamera.GetComponent<CameraBlinkingObjects>();
        m_blinkEnable?.SetPostEffectEnabled(true);
    }

    private void SetParamsForStartCamera()
    {
        m_isShopShowed = false;
        CamerasEnable(true);
    }

    private void StopCurBombRigidbody()
    {
        foreach (var body in CurrentBomb.GetComponentsInChildren<Rigidbody>())
            body.isKinematic = true;
    }

    private void StartCurBombRigidbody()
    {
        foreach (var body in CurrentBomb.GetComponentsInChildren<Rigidbody>())
            body.isKinematic = false;
    }

    /// <summary>The bombs of the level defused so far.</summary>
    private int CompleteLevelBombCount()
    {
        return m_bombIndex + 1;
    }

    /// <summary>The first level always plays with the timer at its first level.</summary>
    private void TryResetTimeForFirstLevel()
    {
        if (CurrentLevel == 1)
            User.StatsModule.Timer.Level = 0;
    }

    /// <summary>Whether reaching the level gives an award.</summary>
    private bool IsGiveFreeGift(int level)
    {
        return m_gameConfig.AwardConfig.Any(award => award.level == level && award.triggerType == (int)GiftTriggerType.Level);
    }

    /// <summary>The gifts are given to the user at once, and saved.</summary>
    private void SimulateAllGiftsReceiving(GiftConfig[] gifts)
    {
        foreach (var gift in gifts)
        {
            var item = gift.GetGiftItem();
            if (item != null)
                User.AddItem(item);
        }
        SaveUserCommand.Execute();
    }

    /// <summary>Whether the bomb holds a module of the type.</summary>
    private bool IsModuleAvailable(int redWires, int combineWires, int recognizedButtons, int chordButtons, ModuleType type)
    {
        return m_modulesController.TypeToModuleListMap.ContainsKey(type);
    }

    /// <summary>The bonus time through the lose screen's ad: the bombs get more time for a while, and it is saved.</summary>
    public void AddPowerUp()
    {
        User.UserModel.SetBonusTime(m_bonusTimePercents, m_bonusTimeMinutes);
        SaveUserCommand.Execute();
    }

    public void Hide()
    {
        CurrentBomb.Hide();
    }

    /// <summary>The bomb's game shrinks away (or grows back when appearing); the callback runs as it starts.</summary>
    public Tweener DisappearanceTween(bool appear, Action onStart)
    {
        return transform.DOScale(appear ? Vector3.one : Vector3.zero, m_disappearanceTime).OnStart(() => onStart?.Invoke());
    }

    public void ResetAppearanceTween()
    {
        transform.localScale = Vector3.one;
    }
}
